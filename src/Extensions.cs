using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Extension methods used across the project.
/// </summary>
public static class Extensions
{
	public static Vector3 SetX( this Vector3 vector, float x )
	{
		vector.x = x;
		return vector;
	}

	public static Vector3 SetY( this Vector3 vector, float y )
	{
		vector.y = y;
		return vector;
	}

	public static Vector3 SetZ( this Vector3 vector, float z )
	{
		vector.z = z;
		return vector;
	}

	public static Vector2 ToVector2( this Vector3 vector )
	{
		return new Vector2( vector.x, vector.y );
	}

	/// <summary>
	/// Maps a value from one range to another, unclamped: 0.5 in 0..1 to 0..0.17 gives 0.085.
	/// </summary>
	public static float MapValue( this float value, float inMin, float inMax, float outMin, float outMax )
	{
		return outMin + ( value - inMin ) * ( outMax - outMin ) / ( inMax - inMin );
	}

	public static void AddUnique<T>( this List<T> list, T item )
	{
		if ( !list.Contains( item ) ) list.Add( item );
	}

	public static void SetLayerRecursively( this GameObject gameObject, int layer )
	{
		gameObject.layer = layer;
		Transform transform = gameObject.transform;
		for ( int i = 0; i < transform.childCount; i++ )
		{
			transform.GetChild( i ).gameObject.SetLayerRecursively( layer );
		}
	}

	/// <summary>
	/// A world point of the GUI, drawn by this camera, as a world point of this camera, through
	/// its screen position.
	/// </summary>
	public static Vector3 NGUIToWorld( this Camera camera, Vector3 point )
	{
		return camera.ScreenToWorldPoint( camera.WorldToScreenPoint( point ) );
	}

	/// <summary>
	/// World position of a screen corner as this camera sees it.
	/// </summary>
	public static Vector3 ScrollToSreen( this Camera camera, CorneredElement.Corner corner )
	{
		switch ( corner )
		{
			case CorneredElement.Corner.TopLeft:
				return camera.ScreenToWorldPoint( new Vector3( 0, Screen.height, 0 ) );
			case CorneredElement.Corner.TopRight:
				return camera.ScreenToWorldPoint( new Vector3( Screen.width, Screen.height, 0 ) );
			case CorneredElement.Corner.BottomLeft:
				return camera.ScreenToWorldPoint( new Vector3( 0, 0, 0 ) );
			default:
				return camera.ScreenToWorldPoint( new Vector3( Screen.width, 0, 0 ) );
		}
	}

	/// <summary>
	/// Parses the string as T in the invariant culture. Throws ArgumentNullException,
	/// FormatException or OverflowException when it cannot.
	/// </summary>
	public static T ConvertTo<T>( this string value )
	{
		if ( value == null ) throw new ArgumentNullException( "value" );
		return ( T )Convert.ChangeType( value, typeof( T ), CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// False when the key is missing; otherwise the value converted as ConvertTo does.
	/// </summary>
	public static bool TryGetValueAndConvertTo<T>( this Dictionary<string, string> dictionary, string key, out T value )
	{
		string text;
		if ( !dictionary.TryGetValue( key, out text ) )
		{
			value = default( T );
			return false;
		}
		value = text.ConvertTo<T>();
		return true;
	}

	/// <summary>
	/// A time span written as [d.]hh:mm[:ss], for example "03:00:00".
	/// </summary>
	public static TimeSpan TimeSpanFromString( this string value )
	{
		return TimeSpan.Parse( value, CultureInfo.InvariantCulture );
	}
}
