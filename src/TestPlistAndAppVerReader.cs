using UnityEngine;

public class TestPlistAndAppVerReader : MonoBehaviour 
{
	/// <summary>
	/// OnGUI can run several times per frame, once per GUI event.
	/// </summary>
	void OnGUI()
	{
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
