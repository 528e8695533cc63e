using System.Collections.Generic;
using UnityEngine;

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

    public string LoadingSceneName { get; set; } = "Loading";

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

    /// <summary>
    /// A scene is loaded in place through Application.LoadLevel; an additive one changes nothing here.
    /// </summary>
    public void LoadScene( string scene, bool additive )
    {
        if ( !additive ) Application.LoadLevel( scene );
    }

    /// <summary>
    /// Takes the last scene off the history and loads the one visited before it (the scene this
    /// one was reached from), if any.
    /// </summary>
    public void GoBack()
    {
        if ( history.Count > 0 ) history.RemoveAt( history.Count - 1 );
        if ( history.Count > 0 ) LoadScene( history[history.Count - 1], false );
    }
}
