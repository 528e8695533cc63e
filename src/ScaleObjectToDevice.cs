/*
 * In play mode on devices without HD, sets the x and y scale to newScale at Awake and keeps z at
 * 1.
 */
using UnityEngine;

public class ScaleObjectToDevice : MonoBehaviour
{
    public float newScale = 0.66f;

	private void Awake()
    {
        if ( Application.isPlaying ) CheckAndScale();
    }

    private void CheckAndScale()
	{
		if(!AspectManager.HasHD)
		transform.localScale = new Vector3( newScale, newScale, 1 );
    }
}
