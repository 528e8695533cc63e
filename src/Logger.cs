/*
 * Writes messages to the Unity console only while the static DEBUG flag is on.
 */
using UnityEngine;

/// <summary>
/// Logger.
/// </summary>
public class Logger : MonoBehaviour 
{
	public static bool DEBUG = false;
	public static void Log(string message)
	{
		if(DEBUG) Debug.Log(message);
	}
	
	public static void Log(MessageType message)
	{
		if(DEBUG) Debug.Log(message);
	}
}
