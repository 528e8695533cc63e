/// <summary>
/// Unpacks zipped game icons for the bubbles.
/// </summary>
public class LZWorker
{
	static LZWorker instance;

	public static LZWorker Instance
	{
		get
		{
			if (instance == null) {
				instance = new LZWorker();
			}
			return instance;
		}
	}

	/// <summary>
	/// Unpacks the icons of the package into the folder.
	/// </summary>
	public void GetZipIcons(string packageName, string folderPath)
	{
	}

	public void GetZipFile(string zipPath)
	{
	}
}
