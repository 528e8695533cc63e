/*
 * Fills a bar toward the next star time and restarts it for the following threshold once each one
 * passes. timeThresholds holds the 3-, 2- and 1-star times, and starIndex picks the current
 * target, stopping at the last.
 */
using System.Collections;
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	public Transform bar;
	private float[] timeThresholds;

	private int starIndex;

	private void Start()
	{
		AnimateBar();
	}

	private void Update()
	{
		AnimateBar();
		CheckStars();
	}

	private void AnimateBar()
	{
		if ( bar == null ) return;
		if ( timeThresholds == null ) CalculateScale();
		bar.transform.localPosition = Vector3.zero;

		// The modulo keeps the index inside the three thresholds.
		starIndex %= timeThresholds.Length;
		// The ratio of elapsed time to the current threshold is mapped into 0 to 0.17 and clamped.
		float scale = ( GameManager.elapsedTime / timeThresholds[starIndex] ).MapValue(0, 1, 0, 0.17f);
		bar.transform.localScale = new Vector3( Mathf.Clamp01( scale ), 1, 1 );
		// The bar's centre moves from -0.75 by 1.5 per unit of scale, so scale 0.17 puts it at
		// -0.495.
		bar.transform.localPosition = Vector3.right * ( Mathf.Clamp01( scale ) * 1.5f - .75f );
	}

	private void CalculateScale()
	{
		timeThresholds = new float[3] { Glob.LevelData.TimeFor3Stars, Glob.LevelData.TimeFor2Stars, Glob.LevelData.TimeFor1Star };
	}

	private void CheckStars()
	{
		if ( bar == null ) return;
		float value = timeThresholds[starIndex];
		// Reaching the threshold empties the bar; the index advances only while a later threshold
		// remains.
		if ( GameManager.elapsedTime >= value )
		{
			bar.transform.localScale = Vector3.zero;
			bar.transform.localPosition = Vector3.zero;

			// Past the last threshold the index stays there and the bar stays empty.
			if ( GameManager.elapsedTime >= value && starIndex < timeThresholds.Length - 1 )
			{
				starIndex++;
				starIndex %= timeThresholds.Length;
				// The captured index lets the coroutine tell when the next threshold passes.
				HandleStarTimePassed();
			}
		}
	}

	private void HandleStarTimePassed()
	{
		bar.transform.localScale = Vector3.zero;
		// The star index is captured for the coroutine, which waits until the next limit is passed.
		int capturedStarIndex = starIndex;

		StartCoroutine( Wait() );

		IEnumerator Wait()
		{
			yield return new WaitForSeconds( 0.25f );
			bar.transform.localScale = Vector3.zero;

			yield return new WaitForSeconds( 0.25f );

			while ( capturedStarIndex == starIndex )
			{
				yield return null;
			}

			yield return new WaitForSeconds( 0.25f );
			bar.transform.localScale = Vector3.one;
		}
	}
}
