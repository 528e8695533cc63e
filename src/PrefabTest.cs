using UnityEngine;

public class PrefabTest : MonoBehaviour {

	/// <summary>
	/// Defaults to zero, so unset prefab instances all share index zero.
	/// </summary>
	public int index = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
