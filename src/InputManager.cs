using System.Collections.Generic;

/// <summary>
/// Holds the axis values the on-screen controls publish, keyed by axis name.
/// </summary>
public class InputManager
{
    private static InputManager instance;

    public static InputManager Instance
    {
        get
        {
            if ( instance == null ) instance = new InputManager();
            return instance;
        }
    }

    private Dictionary<string, float> axes = new Dictionary<string, float>();

    public void SetAxis( string name, float value )
    {
        axes[name] = value;
    }

    /// <summary>
    /// 0 for an axis nothing has published.
    /// </summary>
    public static float Value( MyInput input )
    {
        float value;
        Instance.axes.TryGetValue( input.ToString(), out value );
        return value;
    }
}
