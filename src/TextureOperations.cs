using UnityEngine;

public class TextureOperations : MonoBehaviour
{
	public enum GraphicsComponent
	{
		SmallBanner
	}

	/// <summary>
	/// A single static slot, so only one TextureOperations can be held in it at a time.
	/// </summary>
	public static TextureOperations instance;

	public Transform actPrefab;
	public int elementsInLine;

	void Start()
	{
		instance = this;
	}

	void Update()
	{
	}

	/// <summary>
	/// Lays out elementsCount copies of actPrefab under this object, elementsInLine in a row, rows
	/// going down, each a prefab's size apart.
	/// </summary>
	public void Initialize(int elementsCount)
	{
		Vector3 size = actPrefab.localScale;
		for(int i = 0; i < elementsCount; i++)
		{
			Transform element = Instantiate(actPrefab);
			element.parent = transform;
			element.localPosition = new Vector3(i % elementsInLine * size.x, -(i / elementsInLine) * size.y, 0f);
		}
	}

	public void DebugMeshVerticles(Mesh debugMesh)
	{
		foreach(Vector3 verticle in debugMesh.vertices) Debug.Log("verticle " + verticle);
	}

	public void DebugMeshTriangles(Mesh debugMesh)
	{
		int[] triangles = debugMesh.triangles;
		for(int i = 0; i + 2 < triangles.Length; i += 3) Debug.Log("triangle " + triangles[i] + " " + triangles[i + 1] + " " + triangles[i + 2]);
	}

	public void DebugMeshUv(Mesh debugMesh)
	{
		foreach(Vector2 uv in debugMesh.uv) Debug.Log("uv " + uv);
	}
}
