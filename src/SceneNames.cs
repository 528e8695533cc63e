/// <summary>
/// Contains names of different scenes.
/// </summary>
public static class SceneNames
{
    /// <summary>
    /// Normal and low quality currently name the same scene.
    /// </summary>
    private static string _normalQualityGameSceneName = "Marina1";
		
    private static string _lowQualityGameSceneName = "Marina1";
		
    /// <summary>
    /// No initial value, so this stays null until it is assigned.
    /// </summary>
    private static string _loadingSceneName;
    private static string _menuSceneName = "MainMenu";
		
}
