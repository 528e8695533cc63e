using System.Collections.Generic;

/// <summary>
/// Loads scenes and keeps the history of scenes visited.
/// </summary>
public class SceneManager
{
    /// <summary>
    /// Data kept on this device.
    /// </summary>
    public class LocalData
    {
        public string SecretKey = "";
    }

    private static SceneManager instance;

    public static SceneManager Instance
    {
        get
        {
            if ( instance == null ) instance = new SceneManager();
            return instance;
        }
    }

    public LocalData localData = new LocalData();

    public ScenesSaveData ScenesSaveData = new ScenesSaveData();

    public string LoadingSceneName { get; set; }

    private List<string> history = new List<string>();

    /// <summary>
    /// The scene last added to the history, or an empty string.
    /// </summary>
    public string LastSceneVisited
    {
        get { return history.Count > 0 ? history[history.Count - 1] : ""; }
    }

    public bool HasVisited( string scene )
    {
        return history.Contains( scene );
    }

    public void AddSceneToHistiory( string scene )
    {
        history.Add( scene );
    }

    public void LoadScene( string scene, bool additive )
    {
    }

    public void GoBack()
    {
    }
}
