/*
 * Dims the screen behind chosen menus. On each menu open or close event whose menu name is in
 * dimmMenus, it fades a black quad in to DimmAlpha or out to 0, and for locking menus it also
 * switches a collider that catches touches behind the menu. The quad and its components are built
 * on the first EnableDimm, so a DisableDimm before that does nothing. The static CreateMesh and
 * Fade are shared with DimmerMenus.
 */
using UnityEngine;
using System.Collections;

public class Dimmer : MonoBehaviour {
	
	public string[] dimmMenus;
	
	public float animationTime = 0.5f;
	
	public Camera dimmerCamera;
	private Mesh mesh;
	
	private static Dimmer instance;
	 
#region Private methods
	
	#region MonoBehaviour
	
	void Start () 
	{
		MenuManager.Instance.MenuOpen += HandleMenuManagerInstanceMenuOpen;
		MenuManager.Instance.MenuClose	+= HandleMenuManagerInstanceMenuClose;
	}
	
	void OnDestroy()
	{
		MenuManager.Instance.MenuOpen -= HandleMenuManagerInstanceMenuOpen;
		MenuManager.Instance.MenuClose	-= HandleMenuManagerInstanceMenuClose;	
	}
	
	#endregion
	#region Menu Event Handling

	void HandleMenuManagerInstanceMenuOpen (Menu menu)
	{			
		// Names must match exactly; a menu not listed leaves the dimmer alone.
		if(System.Array.IndexOf(dimmMenus, menu.name) >= 0)
			EnableDimm(menu.isLockingMenu);
	}

	void HandleMenuManagerInstanceMenuClose (Menu menu)
	{		
		if(System.Array.IndexOf(dimmMenus, menu.name) >= 0)
			DisableDimm(menu.isLockingMenu);
	}

	#endregion
	
	public void EnableDimm(bool blockTouches)
	{
		// Building only when the mesh is missing keeps CreateMesh from adding its components more
		// than once.
		if(mesh == null)
			mesh = CreateMesh(gameObject, dimmerCamera);
		collider.enabled = blockTouches;
		// Stopping the running fade keeps two fades from writing the quad's alpha at the same
		// time; the new fade starts from whatever alpha is current.
		StopAllCoroutines();
		StartCoroutine(Fade(mesh, renderer, DimmAlpha, animationTime));
	}
	
	public void DisableDimm(bool blockTouches)
	{	
		if(mesh == null)
			return;
		// Closing a non-locking menu leaves the collider as it is.
		if(blockTouches)
			collider.enabled = false;
		StopAllCoroutines();
		StartCoroutine(Fade(mesh, renderer, 0, animationTime));
	}
	
	public const float DimmAlpha = 0.6f;
	
	/// <summary>
	/// Gives go a black quad over the camera's view (clear and hidden at first) and an
	/// ObserverCollider of the same size that catches touches while its collider is enabled.
	/// </summary>
	public static Mesh CreateMesh(GameObject go, Camera camera)
	{
		// With orthographicSize 5 and aspect 1.5, the quad spans x from -7.5 to 7.5 and y from -5
		// to 5, and the collider is 15 by 10.
		float height = camera.orthographicSize, width = height * camera.aspect;
		Mesh quad = new Mesh();
		quad.vertices = new Vector3[] { new Vector3(-width, -height, 0), new Vector3(-width, height, 0), new Vector3(width, -height, 0), new Vector3(width, height, 0) };
		// Two triangles, (0,1,2) and (2,1,3), cover the four corners.
		quad.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
		SetAlpha(quad, 0);
		go.AddComponent<MeshFilter>().mesh = quad;
		go.AddComponent<MeshRenderer>().enabled = false;
		BoxCollider blocker = go.AddComponent<BoxCollider>();
		blocker.size = new Vector3(2 * width, 2 * height, 0);
		blocker.enabled = false;
		go.AddComponent<ObserverCollider>();
		return quad;
	}
	
	/// <summary>
	/// Fades the quad from its alpha to alpha over time; it is hidden once clear.
	/// </summary>
	public static IEnumerator Fade(Mesh quad, Renderer renderer, float alpha, float time)
	{
		renderer.enabled = true;
		// All four vertex colours are set together, so the first one holds the quad's alpha.
		float from = quad.colors[0].a;
		// With time 0.5 the alpha follows t / 0.5 towards the target each frame; with time 0 the
		// loop is skipped and the target is set at once.
		for(float t = 0; t < time; t += Time.deltaTime)
		{
			SetAlpha(quad, Mathf.Lerp(from, alpha, t / time));
			yield return null;
		}
		SetAlpha(quad, alpha);
		// The renderer stays on during a fade and is switched off only when the fade ends fully
		// clear.
		renderer.enabled = alpha > 0;
	}
	
	private static void SetAlpha(Mesh quad, float alpha)
	{
		Color black = new Color(0, 0, 0, alpha);
		quad.colors = new Color[] { black, black, black, black };
	}

	#endregion
}
