using UnityEngine;
using System.Collections.Generic;

public class InteligentAdSequence : AdSequenceReader 
{
	//available ads tags
	Dictionary<string, float> adsWeight;
	Dictionary<string, float> adsProportions;
	//occurance counter for each ad
	Dictionary<string, int> adsCounter;
	
	int adsCount;
	float adsWeightSum;
	bool equalWeight;
	
	public InteligentAdSequence()
	{
		
	}

	/// <summary>
	/// Overrides the base loader, so callers holding an AdSequenceReader reach this version.
	/// </summary>
	public override void LoadAdSequence(string sequence)
	{

	}

	void ResetCounters()
	{
	}
	
	public void UpdateAdWeight(string ad, float weight)
	{    
	}
}
