using System.IO;
using System.IO.Compression;

/// <summary>
/// Unpacks zipped game icons for the bubbles: the icons zip holds one "packageName.png" per game.
/// </summary>
public class LZWorker
{
	static LZWorker instance;

	string zipPath;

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
	/// Unpacks the icon of the package from the icons zip into the folder.
	/// </summary>
	public void GetZipIcons(string packageName, string folderPath)
	{
		Directory.CreateDirectory(folderPath);
		using (ZipArchive zip = ZipFile.OpenRead(zipPath)) {
			zip.GetEntry(packageName + ".png").ExtractToFile(Path.Combine(folderPath, packageName + ".png"), true);
		}
	}

	/// <summary>
	/// Opens the icons zip: its games, in entry order, become the package names of IconsInfoHolder.
	/// </summary>
	public void GetZipFile(string zipPath)
	{
		this.zipPath = zipPath;
		IconsInfoHolder.GetPackegesNames().Clear();
		using (ZipArchive zip = ZipFile.OpenRead(zipPath)) {
			foreach (ZipArchiveEntry entry in zip.Entries) {
				IconsInfoHolder.GetPackegesNames().Add(Path.GetFileNameWithoutExtension(entry.FullName));
			}
		}
	}
}
