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
		adsWeight = new Dictionary<string, float>();
		adsProportions = new Dictionary<string, float>();
		adsCounter = new Dictionary<string, int>();
	}

	/// <summary>
	/// Overrides the base loader, so callers holding an AdSequenceReader reach this version.
	/// </summary>
	public override void LoadAdSequence(string sequence)
	{
		base.LoadAdSequence(sequence);
		adsWeight.Clear();
		adsProportions.Clear();
		foreach(Ad ad in adQueue)
			adsWeight[ad.Name] = 1;
		adsWeightSum = adsWeight.Count;
		foreach(string ad in adsWeight.Keys)
			adsProportions[ad] = 1 / adsWeightSum;
		equalWeight = true;
		ResetCounters();
	}

	void ResetCounters()
	{
		adsCounter.Clear();
		foreach(string ad in adsWeight.Keys)
			adsCounter[ad] = 0;
		adsCount = 0;
	}
	
	/// <summary>
	/// The key is "provider.variant" and weighs the ads named by its provider part; a key whose
	/// provider is not in the sequence (e.g. "failCap") changes nothing.
	/// </summary>
	public void UpdateAdWeight(string ad, float weight)
	{    
		string name = ad.Split('.')[0];
		if(!adsWeight.ContainsKey(name))
			return;
		adsWeight[name] = weight;
		adsWeightSum = 0;
		foreach(float w in adsWeight.Values)
			adsWeightSum += w;
		foreach(string key in adsWeight.Keys)
			adsProportions[key] = adsWeight[key] / adsWeightSum;
		equalWeight = false;
		ResetCounters();
	}

	/// <summary>
	/// With equal weights the ads follow the sequence order. Otherwise the shown ad is counted and
	/// the next one is the ad furthest behind its proportion of all ads shown.
	/// </summary>
	public override Ad Next()
	{
		if(equalWeight)
			return base.Next();
		adsCounter[Current.Name]++;
		adsCount++;
		string next = null;
		float most = float.MinValue;
		foreach(string key in adsWeight.Keys)
		{
			float behind = adsProportions[key] * (adsCount + 1) - adsCounter[key];
			if(behind > most)
			{
				most = behind;
				next = key;
			}
		}
		for(int i = 0; i < adQueue.Count; i++)
			if(base.Next().Name == next)
				break;
		return Current;
	}
}
