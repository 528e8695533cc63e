/// <summary>
/// A popup menu; onEnable is raised when it is shown.
/// </summary>
public class MenuPopup : Menu
{
    public event System.Action onEnable;

    void OnEnable()
    {
        if ( onEnable != null )
            onEnable();
    }
}
