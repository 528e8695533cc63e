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
	}

	void Update()
	{
	}

	public void Initialize(int elementsCount)
	{
	}

	public void DebugMeshVerticles(Mesh debugMesh)
	{
	}

	public void DebugMeshTriangles(Mesh debugMesh)
	{
	}

	public void DebugMeshUv(Mesh debugMesh)
	{
	}
}
