/// <summary>
/// Scenes named in the visit history; ToString() gives the scene name.
/// </summary>
public enum SceneList
{
    VipClub
}
