/*
 * Fills a bar over the whole 1-star time and highlights a star marker once the 3-star time passes.
 * The highlight appears, loops its animation for starWarningTime seconds, then stops. A level load
 * hides the highlight and clears the thresholds, so they and the marker's place are read again
 * from the new level.
 */
using System.Collections;
using UnityEngine;

public class ProgressBarSteady : MonoBehaviour
{
	public Transform bar;
	private LoopingAnimation starAnimation;
	public exSprite starHighlight;

	public float starWarningTime = 3;

	private float[] timeThresholds;
	private bool isWarning;
	private bool isDisabling;

	private static ProgressBarSteady instance;

	private void Start()
	{
		instance = this;
		AnimateBar();
		starAnimation = starHighlight.GetComponent<LoopingAnimation>();
		// The static subscription is removed in OnDestroy.
		LevelManager.LevelLoaded += LevelLoaded;
	}

	private void OnDestroy()
	{
		LevelManager.LevelLoaded -= LevelLoaded;
	}

	private void Update()
	{
		AnimateBar();
		CheckStar();
	}

	private void AnimateBar()
	{
		if ( bar == null ) return;
		if ( timeThresholds == null ) CalculateScale();
		bar.transform.localPosition = Vector3.zero;

		// Only the 1-star time is used, so the bar keeps filling through the earlier thresholds.
		float scale = ( GameManager.elapsedTime / Glob.LevelData.TimeFor1Star ).MapValue(0, 1, 0, 0.17f);
		bar.transform.localScale = new Vector3( Mathf.Clamp01( scale ), 1, 1 );
		bar.transform.localPosition = Vector3.right * ( Mathf.Clamp01( scale ) * 1.5f - .75f );
	}

	private void CalculateScale()
	{
		timeThresholds = new float[3] { Glob.LevelData.TimeFor3Stars, Glob.LevelData.TimeFor2Stars, Glob.LevelData.TimeFor1Star };
		PlaceStar();
	}

	private void CheckStar()
	{
		if ( timeThresholds == null ) CalculateScale();
		// Fires once per level; LevelLoaded clears isWarning.
		if ( GameManager.elapsedTime >= timeThresholds[0] )
		{
			if ( !isWarning )
			{
				isWarning = true;
				// Stopping coroutines first ends any earlier warning timer before a new one
				// starts.
				StopAllCoroutines();
				AnimateStarWarning();
			}
		}
	}

	private void AnimateStarWarning()
	{
		starHighlight.gameObject.SetActive( true );
		starAnimation.StartAnimating();
		StartCoroutine( WaitWarningTime() );

		IEnumerator WaitWarningTime()
		{
			yield return new WaitForSeconds( starWarningTime );
			isDisabling = true;
			starAnimation.StopAnimating();
			isDisabling = false;
		}
	}

	private void LevelLoaded()
	{
		isWarning = false;
		StopAllCoroutines();
		starAnimation.StopAnimating();
		starHighlight.gameObject.SetActive( false );
		// Thresholds and the star place are worked out again for the new level.
		timeThresholds = null;
	}

	private void PlaceStar()
	{
		// Uses the bar's centre formula, so the marker sits where the bar's centre would be at
		// that ratio.
		starHighlight.transform.localPosition = ((( Glob.LevelData.TimeFor3Stars - 108) / Glob.LevelData.TimeFor1Star ).MapValue(0, 1, 0, 0.17f) * 1.5f - .75f) * Vector3.right;
	}
}
