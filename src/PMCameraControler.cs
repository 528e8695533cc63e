/*
 * Collects the cameras on this object and its children at Start and turns them all off or on
 * together; the flag makes a repeated call in the same direction do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PMCameraControler : MonoBehaviour
{
	public static PMCameraControler instance;
	
	bool camerasDisable;
	
	List<Camera> cameras;
	
	void Start()
	{
		instance = this;
		
		camerasDisable = false;
		
		cameras = new List<Camera>();
		
		cameras.AddRange(gameObject.GetComponentsInChildren<Camera>());
	}
	
	public void EnableCameras()
	{
		if(camerasDisable)
		{
			foreach(Camera cam in cameras)
			{
				cam.enabled = true;
			}
			
			camerasDisable = false;
		}
	}
	
	public void DisableCameras()
	{
		if(!camerasDisable)
		{
			foreach(Camera cam in cameras)
			{
				cam.enabled = false;
			}
			
			camerasDisable = true;
		}
	}
}
