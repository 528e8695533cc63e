/// <summary>
/// Plays sounds by resource path.
/// </summary>
public class SimpleAudioEngine
{
    private static SimpleAudioEngine instance;

    public static SimpleAudioEngine Instance
    {
        get
        {
            // Created on first access and reused afterwards.
            if ( instance == null ) instance = new SimpleAudioEngine();
            return instance;
        }
    }

    public void PlaySound( string path, bool loop )
    {
    }
}
