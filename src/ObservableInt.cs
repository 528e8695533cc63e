/// <summary>
/// An int that raises ValueChange (new value, old value) whenever it is set to a different value.
/// </summary>
public class ObservableInt
{
    public event System.Action<int, int> ValueChange;

    private int value;

    public int Value
    {
        get { return value; }
        set
        {
            if ( this.value == value ) return;
            int oldValue = this.value;
            this.value = value;
            if ( ValueChange != null ) ValueChange( value, oldValue );
        }
    }
}
