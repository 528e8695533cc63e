/*
 * Coroutine helpers that animate a Transform's scale, position or rotation, an exSprite's color,
 * or a Mesh's vertices, mostly by handing the motion to iTween. Nearly every method first waits
 * waitTime seconds by yielding once per frame, then sets a starting state directly and starts an
 * iTween tween toward the target. Each motion has a twin overload taking an Ease, whose member
 * name is passed as iTween's "easetype" string instead of a fixed curve. Most methods end one
 * frame after starting their tween, so a caller yielding on them does not wait for the motion to
 * finish; RotateAnimation, SizeModifier and TweeningWave poll Time.time and last about as long as
 * their motion. They must be run through StartCoroutine on some MonoBehaviour, as OnWindow does
 * with a parent Window.
 */
using UnityEngine;
using System.Collections;

public static class Animator
{

	/// <summary>
	/// Grows the transform from zero to an absolute scale of (1,1,1) over animationTime seconds, so
	/// an object whose resting scale is not 1 still ends at 1.
	/// </summary>
	public static IEnumerator FadeIn(Transform transform, float waitTime, float animationTime)
	{
		// Delay shared by most helpers here: at Time.time 3.0 with waitTime 0.5 the loop yields
		// each frame until Time.time reaches 3.5; a zero or negative waitTime skips the loop
		// entirely.
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		// The scale is forced to zero right before the tween, so the grow always starts from
		// nothing, even if the object was visible during the wait.
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(transform.gameObject, new Vector3(1f, 1f, 1f), animationTime);
		// The coroutine ends one frame after starting the tween; iTween keeps animating on its
		// own.
		yield return null;
						
	}


	/// <summary>
	/// Mirror of FadeIn: snaps the scale to (1,1,1) and shrinks it to zero; the GameObject stays
	/// active at zero scale.
	/// </summary>
	public static IEnumerator FadeOut(Transform transform, float waitTime, float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		// Snapping to one first means an object at another scale jumps to 1 before shrinking.
		transform.localScale = Vector3.one;
		iTween.ScaleTo(transform.gameObject, new Vector3(0f, 0f, 0f), animationTime);
		yield return null;
						
	}


	/// <summary>
	/// Same as the three-argument FadeIn, but the hash form lets the curve be chosen;
	/// ease.ToString() yields the member name, e.g. Ease.EaseOutBack becomes "EaseOutBack".
	/// </summary>
	public static IEnumerator FadeIn(Transform transform, float waitTime, float animationTime, Ease ease)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		transform.localScale = Vector3.zero;
		// In the hash, "scale" is the target scale and "time" the duration in seconds.
		iTween.ScaleTo(transform.gameObject, 
			iTween.Hash(
				"scale", new Vector3(1f, 1f, 1f), 
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
						
	}


	/// <summary>
	/// Ease overload of FadeOut: snaps to scale one and shrinks to zero with the caller's curve.
	/// </summary>
	public static IEnumerator FadeOut(Transform transform, float waitTime, float animationTime, Ease ease)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		transform.localScale = Vector3.one;
		iTween.ScaleTo(transform.gameObject, 
			iTween.Hash(
				"scale", new Vector3(0f, 0f, 0f), 
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
						
	}


	/// <summary>
	/// Places the object above at Screen.height + y and moves it to y 0; x is reset to 0 first.
	/// </summary>
	public static IEnumerator UseFromUp(
		Transform transform, float waitTime, 
		float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		// Worked example: local y 40 on an 800-pixel-high screen gives a start of (0, 840, 0); z
		// is also reset to 0.
		transform.localPosition = new Vector3(0, Screen.height + transform.localPosition.y, 0);
		// localPosition was just rewritten, so the "x" read here is 0 and the move targets x 0 and
		// y 0.
		iTween.MoveTo(transform.gameObject, 
			iTween.Hash("x", transform.localPosition.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInExpo.ToString()
			)
		);
		yield return null;

	}


	/// <summary>
	/// Ease overload of UseFromUp: same start above the screen and same target, with the caller's
	/// curve.
	/// </summary>
	public static IEnumerator UseFromUp(
		Transform transform, float waitTime, 
		float animationTime, Ease ease)
	{

		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		transform.localPosition = new Vector3(0, Screen.height + transform.localPosition.y, 0);
		iTween.MoveTo(transform.gameObject, 
			iTween.Hash("x", transform.localPosition.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
						
	}


	/// <summary>
	/// Starts below at -(Screen.height + y), as the Ease overload does.
	/// </summary>
	public static IEnumerator UseFromDown(
		Transform transform, float animationTime)
	{

		// There is no wait: the move starts as soon as the coroutine is started. Example: local y
		// 40 with Screen.height 800 starts at (0, -840, 0).
		transform.localPosition = new Vector3(0, -(Screen.height + transform.localPosition.y), 0);
		// easeOutElastic overshoots around y 0 before settling there.
		iTween.MoveTo(
			transform.gameObject, 
			iTween.Hash(
				"x", transform.localPosition.x, 
				"y", 0,
				"time", animationTime, 
				"easetype", iTween.EaseType.easeOutElastic.ToString()
			)
		);
		yield return null;

	}


	/// <summary>
	/// Ease overload of UseFromDown: same start below the screen, no wait, caller's curve.
	/// </summary>
	public static IEnumerator UseFromDown(
		Transform transform, float animationTime, Ease ease)
	{

		transform.localPosition = new Vector3(0, -(Screen.height + transform.localPosition.y), 0);
		iTween.MoveTo(
			transform.gameObject, 
			iTween.Hash(
				"x", transform.localPosition.x, 
				"y", 0,
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
		
	}


	/// <summary>
	/// After the wait, puts the object at its mirrored x (-x) with y and z 0 and moves it back to
	/// its original x. Example: x 200 starts at -200; an object at x 0 does not move horizontally
	/// at all.
	/// </summary>
	public static IEnumerator UseFromLeft(	
		Transform transform, float waitTime, 
		float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		// The original position is saved before it is overwritten because the tween's target x is
		// read from it.
		var oldPos = transform.localPosition;
		transform.localPosition = new Vector3(-transform.localPosition.x, 0, 0);
		iTween.MoveTo(transform.gameObject, 
			iTween.Hash("x", oldPos.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInExpo.ToString()
			)
		);
		yield return null;
	}


	/// <summary>
	/// Ease overload of UseFromLeft with a wait: same mirrored start and return.
	/// </summary>
	public static IEnumerator UseFromLeft(	
		Transform transform, float waitTime, 
		float animationTime, Ease ease)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		var oldPos = transform.localPosition;
		transform.localPosition = new Vector3(-transform.localPosition.x, 0, 0);
		iTween.MoveTo(transform.gameObject, 
			iTween.Hash("x", oldPos.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
	}


	/// <summary>
	/// Uses the same mirrored start as the UseFromLeft overloads that take waitTime, so which side
	/// the object comes from depends only on the sign of its x.
	/// </summary>
	public static IEnumerator UseFromRight(		
		Transform transform, float waitTime, 
		float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		var oldPos = transform.localPosition;
		transform.localPosition = new Vector3(-transform.localPosition.x, 0, 0);
		iTween.MoveTo(transform.gameObject, 
			iTween.Hash("x", oldPos.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInExpo.ToString()
			)
		);
		yield return null;
	}


	/// <summary>
	/// Ease overload of the mirrored UseFromRight.
	/// </summary>
	public static IEnumerator UseFromRight(
		Transform transform, float waitTime, 
		float animationTime, Ease ease)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		var oldPos = transform.localPosition;
		transform.localPosition = new Vector3(-transform.localPosition.x, 0, 0);
		iTween.MoveTo(transform.gameObject, 
			iTween.Hash("x", oldPos.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
	}


	/// <summary>
	/// Starts one screen width to the right and slides back to its x; y goes to 0.
	/// </summary>
	public static IEnumerator UseFromRight(Transform transform, float animationTime)
	{
		var oldPos = transform.localPosition;
		// Example: x 100 with Screen.width 1080 starts at x 1180 and slides back to 100; z is set
		// to 0.
		transform.localPosition = new Vector3(Screen.width + transform.localPosition.x, 0, 0);
		iTween.MoveTo(transform.gameObject, 
			iTween.Hash(
				"x", oldPos.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInExpo.ToString()
			)
		);
		yield return null;
	}


	/// <summary>
	/// Ease overload of the screen-width UseFromRight; no wait.
	/// </summary>
	public static IEnumerator UseFromRight(
		Transform transform, float animationTime, Ease ease)
	{
		var oldPos = transform.localPosition;
		transform.localPosition = new Vector3(Screen.width + transform.localPosition.x, 0, 0);
		iTween.MoveTo(transform.gameObject, 
			iTween.Hash(
				"x", oldPos.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
	}


	/// <summary>
	/// As in UseFromRight, from one screen width to the left.
	/// </summary>
	public static IEnumerator UseFromLeft(Transform transform, float animationTime)
	{
		var oldPos = transform.localPosition;
		// Example: x 100 with Screen.width 1080 starts at x -980 and slides back to 100.
		transform.localPosition = new Vector3(-Screen.width + transform.localPosition.x, 0, 0);
		iTween.MoveTo(
			transform.gameObject, 
			iTween.Hash(
				"x", oldPos.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInExpo.ToString()
			)
		);
		yield return null;
	}


	/// <summary>
	/// Ease overload of the screen-width UseFromLeft; no wait.
	/// </summary>
	public static IEnumerator UseFromLeft(
		Transform transform, float animationTime, Ease ease)
	{
		var oldPos = transform.localPosition;
		transform.localPosition = new Vector3(-Screen.width + transform.localPosition.x, 0, 0);
		iTween.MoveTo(
			transform.gameObject, 
			iTween.Hash(
				"x", oldPos.x,
				"y", 0, 
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
	}


	/// <summary>
	/// Rocks the object about local z between +3.333 and -3.333 degrees and then returns it to the
	/// rotation it had after the wait. Unlike most helpers it waits out each step, so it lasts
	/// waitTime + 1.3 + 2 * animationTime seconds; with animationTime 0.5 that is 2.3 s after the
	/// wait.
	/// </summary>
	public static IEnumerator RotateAnimation(
		Transform transform, float waitTime, 
		float animationTime)
	{

		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		// Captured before any change; the final tween returns to these Euler angles.
		Quaternion oldRotation = transform.localRotation;
		Quaternion sourceCorrectionRotation = Quaternion.identity;
					
					
		Quaternion tempQuater = transform.localRotation;
		// Assigning eulerAngles replaces all three angles, so any x or y tilt is dropped and the
		// object snaps to exactly (0, 0, 3.333).
		tempQuater.eulerAngles = new Vector3(0, 0, 3.333f);
		transform.localRotation = tempQuater;
		// The first swing lasts 0.1 s, and this wait matches that tween's time.
		fStartTime = Time.time + 0.1f;
		iTween.RotateTo(transform.gameObject, 
			iTween.Hash(
				"rotation", new Vector3(0, 0, -3.333f),
				"time", 0.1f, 
				"easetype", iTween.EaseType.easeInOutSine.ToString(), 
				"space", Space.Self
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		tempQuater = transform.localRotation;
		// The rotation used for the final return is a fixed -3.333° about z, not the original
		// rotation.
		sourceCorrectionRotation.eulerAngles = new Vector3(0, 0, -3.333f);
		tempQuater = sourceCorrectionRotation;
		transform.localRotation = tempQuater;
		// This wait matches the animationTime given to the swing below.
		fStartTime = Time.time + animationTime;
		iTween.RotateTo(
			transform.gameObject, 
			iTween.Hash(
				"rotation", new Vector3(0, 0, 3.333f),
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInOutSine.ToString(), 
				"space", Space.Self
			)
		);
		
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		// Three back-and-forth swings; each one snaps the rotation to one extreme before tweening
		// to the other, and the loop moves on after 0.2 s whatever animationTime is given to the
		// tween.
		for (int i = 1; i <= 3; ++i)
		{
			tempQuater = transform.localRotation;
			tempQuater.eulerAngles = new Vector3(0, 0, 3.333f);
			transform.localRotation = tempQuater;
			fStartTime = Time.time + 0.2f;
			iTween.RotateTo(
				transform.gameObject, 
				iTween.Hash(
					"rotation", new Vector3(0, 0, -3.333f),
					"time", animationTime, 
					"easetype", iTween.EaseType.easeInOutSine.ToString(), 
					"space", Space.Self
				)
			);
			while (Time.time < fStartTime)
			{
				yield return null;
			}
			tempQuater = transform.localRotation;
			tempQuater.eulerAngles = new Vector3(0, 0, -3.333f);
			transform.localRotation = tempQuater;
			fStartTime = Time.time + 0.2f;
			iTween.RotateTo(
				transform.gameObject, 
				iTween.Hash(
					"rotation", new Vector3(0, 0, 3.333f),
					"time", animationTime, 
					"easetype", iTween.EaseType.easeInOutSine.ToString(), 
					"space", Space.Self
				)
			);
			while (Time.time < fStartTime)
			{
				yield return null;
			}
		}
					
		// The last step snaps to -3.333 degrees, then tweens back to oldRotation over
		// animationTime and waits for it.
		transform.localRotation = sourceCorrectionRotation;
		fStartTime = Time.time + animationTime;
		iTween.RotateTo(
			transform.gameObject, 
			iTween.Hash(
				"rotation", oldRotation.eulerAngles,
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInOutSine.ToString(), 
				"space", Space.Self
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
						
	}


	/// <summary>
	/// Ease overload of RotateAnimation: same sequence and timing, with every swing, including the
	/// first 0.1 s one, using the caller's curve.
	/// </summary>
	public static IEnumerator RotateAnimation(
		Transform transform, float waitTime, 
		float animationTime, Ease ease)
	{

		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		Quaternion oldRotation = transform.localRotation;
		Quaternion sourceCorrectionRotation = Quaternion.identity;
					
					
		Quaternion tempQuater = transform.localRotation;
		tempQuater.eulerAngles = new Vector3(0, 0, 3.333f);
		transform.localRotation = tempQuater;
		fStartTime = Time.time + 0.1f;
		iTween.RotateTo(
			transform.gameObject, 
			iTween.Hash(
				"rotation", new Vector3(0, 0, -3.333f),
				"time", 0.1f, 
				"easetype", ease.ToString(), 
				"space", Space.Self
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
					
		tempQuater = transform.localRotation;
		sourceCorrectionRotation.eulerAngles = new Vector3(0, 0, -3.333f);
		tempQuater = sourceCorrectionRotation;
		transform.localRotation = tempQuater;
		fStartTime = Time.time + animationTime;
		iTween.RotateTo(
			transform.gameObject, 
			iTween.Hash(
				"rotation", new Vector3(0, 0, 3.333f),
				"time", animationTime, 
				"easetype", ease.ToString(), 
				"space", Space.Self
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		
		for (int i = 1; i <= 3; ++i)
		{
			tempQuater = transform.localRotation;
			tempQuater.eulerAngles = new Vector3(0, 0, 3.333f);
			transform.localRotation = tempQuater;
			fStartTime = Time.time + 0.2f;
			iTween.RotateTo(transform.gameObject, 
				iTween.Hash(
					"rotation", new Vector3(0, 0, -3.333f),
					"time", animationTime, 
					"easetype", ease.ToString(), 
					"space", Space.Self
				)
			);
			while (Time.time < fStartTime)
			{
				yield return null;
			}
			tempQuater = transform.localRotation;
			tempQuater.eulerAngles = new Vector3(0, 0, -3.333f);
			transform.localRotation = tempQuater;
			fStartTime = Time.time + 0.2f;
			iTween.RotateTo(
				transform.gameObject, 
				iTween.Hash(
					"rotation", new Vector3(0, 0, 3.333f),
					"time", animationTime, 
					"easetype", ease.ToString(), 
					"space", Space.Self
				)
			);
			while (Time.time < fStartTime)
			{
				yield return null;
			}
		}
					
		transform.localRotation = sourceCorrectionRotation;
		fStartTime = Time.time + animationTime;
		iTween.RotateTo(
			transform.gameObject, 
			iTween.Hash(
				"rotation", oldRotation.eulerAngles,
				"time", animationTime, 
				"easetype", ease.ToString(), 
				"space", Space.Self
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
						
	}


	/// <summary>
	/// Scales to destinationScale over animationTime and waits that long, then in one frame starts
	/// a tween back to the original scale and another toward 105% of its x and y, and waits
	/// animationTime more before ending.
	/// </summary>
	public static IEnumerator SizeModifier(
		Transform transform, float waitTime, 
		Vector3 destinationScale, float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		fStartTime = Time.time + animationTime;
		// Read after the wait and before the first tween, so both later targets are based on the
		// pre-animation scale: (2,2,1) gives a return target of (2,2,1) and then (2.1, 2.1, z).
		Vector3 oldScale = transform.localScale;
		iTween.ScaleTo(
			transform.gameObject, 
			iTween.Hash(
				"scale", destinationScale,
				"time", animationTime, 
				"easetype", iTween.EaseType.easeOutSine.ToString()
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		iTween.ScaleTo(
			transform.gameObject, 
			iTween.Hash(
				"scale", oldScale,
				"time", animationTime, 
				"easetype", iTween.EaseType.easeOutSine.ToString()
			)
		);
		fStartTime = Time.time + animationTime;
		// The z here comes from the scale at this moment, which after the first tween is near
		// destinationScale.z rather than oldScale.z.
		iTween.ScaleTo(
			transform.gameObject, 
			iTween.Hash(
				"scale", new Vector3(oldScale.x * 1.05f, oldScale.y * 1.05f, transform.localScale.z),
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInOutExpo.ToString()
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
						
	}


	/// <summary>
	/// Ease overload of SizeModifier; all three tweens use the caller's curve.
	/// </summary>
	public static IEnumerator SizeModifier(
		Transform transform, float waitTime, 
		Vector3 destinationScale, float animationTime, 
		Ease ease)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		fStartTime = Time.time + animationTime;
		Vector3 oldScale = transform.localScale;
		iTween.ScaleTo(
			transform.gameObject, 
			iTween.Hash(
				"scale", destinationScale,
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		iTween.ScaleTo(
			transform.gameObject, 
			iTween.Hash(
				"scale", oldScale,
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		fStartTime = Time.time + animationTime;
		iTween.ScaleTo(
			transform.gameObject, 
			iTween.Hash(
				"scale", new Vector3(oldScale.x * 1.05f, oldScale.y * 1.05f, transform.localScale.z),
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
						
	}


	/// <summary>
	/// Snaps to 105% of the current scale on all three axes, then eases back down: (1,1,1) goes to
	/// (1.05,1.05,1.05) and back to (1,1,1).
	/// </summary>
	public static IEnumerator SukisukiIn(
		Transform transform, float waitTime, 
		float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}

		Vector3 oldScale = transform.localScale;
		transform.localScale = oldScale * 1.05f;
		// There is no yield after this tween, so the coroutine finishes in the same step that
		// starts it.
		iTween.ScaleTo(
			transform.gameObject, 
			iTween.Hash(
				"scale", oldScale,
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInOutSine.ToString()
			)
		);
						
	}


	/// <summary>
	/// Ease overload of SukisukiIn.
	/// </summary>
	public static IEnumerator SukisukiIn(
		Transform transform, float waitTime, 
		float animationTime, Ease ease)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}

		Vector3 oldScale = transform.localScale;
		transform.localScale = oldScale * 1.05f;
		iTween.ScaleTo(transform.gameObject, 
			iTween.Hash(
				"scale", oldScale,
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
						
	}


	/// <summary>
	/// Grows from the current scale to 105% in x and y with z kept; unlike SukisukiIn it does not
	/// snap first and does not return to the original size.
	/// </summary>
	public static IEnumerator SukisukiOut(
		Transform transform, float waitTime, 
		float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}

		Vector3 oldScale = transform.localScale;
		iTween.ScaleTo(transform.gameObject, 
			iTween.Hash(
				"scale", new Vector3(oldScale.x * 1.05f, oldScale.y * 1.05f, transform.localScale.z),
				"time", animationTime, 
				"easetype", iTween.EaseType.easeInOutSine.ToString()
			)
		);
		yield return null;
						
	}


	/// <summary>
	/// Ease overload of SukisukiOut.
	/// </summary>
	public static IEnumerator SukisukiOut(
		Transform transform, float waitTime, 
		float animationTime, Ease ease)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}

		Vector3 oldScale = transform.localScale;
		iTween.ScaleTo(transform.gameObject, 
			iTween.Hash(
				"scale", new Vector3(oldScale.x * 1.05f, oldScale.y * 1.05f, transform.localScale.z),
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		yield return null;
						
	}


	/// <summary>
	/// Tweens the sprite's GameObject to destinationColor, waits animationTime, then starts a tween
	/// back to the old color and ends without waiting for it.
	/// </summary>
	public static IEnumerator ColorChange(
		exSprite sprite, float waitTime, 
		Color destinationColor, float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}

		// Read after the wait, so a color set during waitTime becomes the color restored at the
		// end.
		Color oldColor = sprite.color;
		fStartTime = Time.time + animationTime;
		iTween.ColorTo(
			sprite.gameObject, 
			iTween.Hash(
				"color", destinationColor,
				"time", animationTime, 
				"easetype", iTween.EaseType.easeOutSine.ToString()
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		iTween.ColorTo(
			sprite.gameObject, 
			iTween.Hash(
				"color", oldColor,
				"time", animationTime, 
				"easetype", iTween.EaseType.easeOutSine.ToString()
			)
		);
						
	}


	/// <summary>
	/// Ease overload of ColorChange; both tweens use the caller's curve.
	/// </summary>
	public static IEnumerator ColorChange(
		exSprite sprite, float waitTime, 
		Color destinationColor, float animationTime, 
		Ease ease)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}

		Color oldColor = sprite.color;
		fStartTime = Time.time + animationTime;
		iTween.ColorTo(
			sprite.gameObject, 
			iTween.Hash(
				"color", destinationColor,
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		iTween.ColorTo(	
			sprite.gameObject, 
			iTween.Hash(
				"color", oldColor,
				"time", animationTime, 
				"easetype", ease.ToString()
			)
		);
						
	}


	/// <summary>
	/// Waves the mesh from a copy of Vertices each frame, so the final restore writes the caller's
	/// unchanged array. The unused factor value has no effect.
	/// </summary>
	public static IEnumerator TweeningWave(
		Mesh mesh, Vector3[] Vertices, 
		float waitTime, float animationTime)
	{
		float fStartTime = Time.time + waitTime;
		while (Time.time < fStartTime)
		{
			yield return null;
		}
		// Multiplier for both wave amplitudes; at 1 the x offset peaks at ±2 units and the y
		// offset at ±0.2.
		float fAnimationSize = 1f;
		fStartTime = Time.time + animationTime;
		float vFactor = 0f;
		// First phase: each frame offsets every rest vertex by 2 * sin(x + vFactor * π) in x and
		// 0.2 * sin(y + vFactor * π) in y, with vFactor the elapsed time, so the phase advances π
		// per second. Example: a vertex at x 0 with vFactor 0.5 gets x += 2.
		while (Time.time < fStartTime)
		{
			float factor = Mathf.Sin(vFactor * 18f) * 0.002f;
			// vFactor is advanced before the vertices use it, so even the first frame has a phase
			// of deltaTime * π.
			vFactor += Time.deltaTime;
			// A fresh copy is allocated every frame.
			Vector3[] newVertices = (Vector3[])Vertices.Clone();
			for (int i = 0; i < Vertices.Length; i++)
			{
				Vector3 v = newVertices[i];
				v.x += Mathf.Sin(v.x + (vFactor * 3.141592f)) * 2f * fAnimationSize;
				v.y += Mathf.Sin(v.y + (vFactor * 3.141592f)) * 0.2f * fAnimationSize;
				newVertices[i] = v;
			}
			mesh.vertices = newVertices;

			yield return null;
		}
		// Second phase restarts the phase at zero and works from the mesh's last waved shape.
		vFactor = 0f;
		fStartTime = Time.time + animationTime;
		// Snapshot of the vertices as the first phase left them; this is the base subtracted from
		// below.
		Vector3[] TmpVertices = mesh.vertices;
		while (Time.time < fStartTime)
		{
			float factor = Mathf.Sin(vFactor * 18f) * 0.002f;
			vFactor += Time.deltaTime;
			Vector3[] newVertices = (Vector3[])Vertices.Clone();
			for (int i = 0; i < TmpVertices.Length; i++)
			{
				Vector3 v = newVertices[i];
				// The sine's argument uses the rest coordinate while the base is the last waved
				// one: rest x 0 and waved x 2 at vFactor 0.5 give 2 - 2 = 0.
				v.x = TmpVertices[i].x - (Mathf.Sin(v.x + (vFactor * 3.141592f)) * 2f * fAnimationSize);
				v.y = TmpVertices[i].y - (Mathf.Sin(v.y + (vFactor * 3.141592f)) * 0.2f * fAnimationSize);
				newVertices[i] = v;
			}
			mesh.vertices = newVertices;
			yield return null;
		}
		// Writes the caller's rest array back, so the mesh ends in its rest shape wherever the
		// wave stopped.
		mesh.vertices = Vertices;

	}


	/// <summary>
	/// Handles the transforms in array order: for each, waits until its own GameObject is active
	/// (activeSelf, ignoring parents), zeroes its scale and starts FadeIn on the parent's Window.
	/// An inactive entry holds back every later one.
	/// </summary>
	public static IEnumerator OnWindow(Transform[] transforms, float waitTime, float animationTime)
	{
		foreach (Transform transform in transforms)
		{
			while (!transform.gameObject.activeSelf)
			{
				yield return null;
			}
			if (transform.gameObject.activeSelf)
			{
				// Zeroing here keeps the object from showing at full size during FadeIn's
				// waitTime, since FadeIn only zeroes the scale after its wait.
				transform.localScale = Vector3.zero;
			}
			
			// Needs a parent with a Window component; FadeIn runs as that Window's coroutine
			// rather than this one's.
			transform.parent.GetComponent<Window>().StartCoroutine(FadeIn(transform, waitTime, animationTime));
		}
		// Ends one frame after the last FadeIn is started, without waiting for any of them.
		yield return null;
	}

}
