using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdSequenceReader 
{
	/// <summary>
	/// Protected so that InteligentAdSequence can fill the same queue.
	/// </summary>
	protected Queue<Ad> adQueue;
	
	public AdSequenceReader()
	{

	}

	/// <summary>
	/// Virtual, and InteligentAdSequence overrides it.
	/// </summary>
	public virtual void LoadAdSequence(string sequence)
	{

	}

	/// <summary>
	/// Position of the current ad in the sequence, stored as the ".index" suffix of the remote
	/// sequence string.
	/// </summary>
	public int IndexToRemote
	{
		get { return index; }
	}

	protected int index;

	public Ad Next()
	{
		return null;
	}

	public void FillSequenceWithTags(string[] tags, int index, int count)
	{

	}
}

public class Ad
{
	/// <summary>
	/// Static readonly, so every Ad value shares one separator array holding '&amp;'.
	/// </summary>
	static readonly char[] separatos = new char[]{'&'};

	public void Clear()
	{
	}

	public string adName;
	string adLocation;
	string[] adAlternative;
	string adParams;
	
	bool alwaysMoreGames;
	
	/// <summary>
	/// Chains to the parameterless constructor, which leaves every field at its default.
	/// </summary>
	public Ad(string name) : this()
	{
		
	}

	public Ad()
	{
	}

	public Ad(string key, IAdsProvider provider, bool active)
	{
		adName = key;
		Provider = provider;
		IsActual = active;
	}

	public Ad(IAdsProvider provider)
	{
		Provider = provider;
	}

	public IAdsProvider Provider;

	public bool IsActual;

	public string adNameToSend;
	public string[] adVariants;
	public Dictionary<string, float> adVariantsWeights;

	public AdType AdType;

	public string Name
	{
		get { return adName; }
	}

	/// <summary>
	/// The name sent to the remote config for this ad.
	/// </summary>
	public string ClickToRemote
	{
		get { return adNameToSend; }
	}

	/// <summary>
	/// A locked ad switches its provider off.
	/// </summary>
	public bool Locked
	{
		set { Provider.IsProviderEnable = !value; }
	}

	public void RefreshProvider(bool active)
	{
	}

	public bool ShowBanner(BannerParameters bannerParameters)
	{
		return Provider.ShowBanner(bannerParameters.Position);
	}

	public bool HideBanner()
	{
		return Provider.HideBanner();
	}
}
