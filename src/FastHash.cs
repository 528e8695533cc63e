using UnityEngine;

public class FastHash : MonoBehaviour 
{
	//for debugging
	static int hashCount = 0;
}
