using System.Collections.Generic;

/// <summary>
/// Data saved per scene, keyed by scene name.
/// </summary>
public class ScenesSaveData
{
    private Dictionary<string, string> anyData = new Dictionary<string, string>();

    public void SetAnyData( string scene, string data )
    {
        anyData[scene] = data;
    }
}
