/*
 * Keeps the object active only when enabledInHD matches whether AspectManager reports an HD
 * device.
 */
using UnityEngine;

public class EnableObjectForDevice : MonoBehaviour
{
    public bool enabledInHD;
	
    private void Start()
	{
        bool deviceHasHd = AspectManager.HasHD;
        
        gameObject.SetActive( enabledInHD ? deviceHasHd : !deviceHasHd );
	}
}
