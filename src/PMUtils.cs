using UnityEngine;

public class PMUtils
{
#if UNITY_ANDROID
	public static bool ANDROID = true;
	public static bool IOS = false;
	public static bool WP = false;
#endif
#if UNITY_IPHONE
	public static bool ANDROID = false;
	public static bool IOS = true;
	public static bool WP = false;
#endif
#if UNITY_METRO
	public static bool ANDROID = false;
	public static bool IOS = false;
	public static bool WP = true;
#endif
}
