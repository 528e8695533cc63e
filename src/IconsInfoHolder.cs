using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Icon of a game, by package name.
/// </summary>
public class IconInfo
{
	public string PackageName;
	public Texture2D Icon;

	public IconInfo(string packageName, Texture2D icon)
	{
		PackageName = packageName;
		Icon = icon;
	}
}

/// <summary>
/// The game icons loaded for the bubbles, and the package names of the games, indexed by the icon
/// numbers on the server.
/// </summary>
public static class IconsInfoHolder
{
	static List<IconInfo> iconInfoList;

	static List<string> packegesNames = new List<string>();

	public static List<IconInfo> GetIconInfoList()
	{
		return iconInfoList;
	}

	public static void CreateIconInfoIfNull()
	{
		if (iconInfoList == null) {
			iconInfoList = new List<IconInfo>();
		}
	}

	/// <summary>
	/// Returns the index of the added icon.
	/// </summary>
	public static int AddIconInfo(IconInfo iconInfo)
	{
		iconInfoList.Add(iconInfo);
		return iconInfoList.Count - 1;
	}

	public static List<string> GetPackegesNames()
	{
		return packegesNames;
	}
}
