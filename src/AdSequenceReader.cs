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
		adQueue = new Queue<Ad>();
	}

	/// <summary>
	/// Virtual, and InteligentAdSequence overrides it.
	/// </summary>
	public virtual void LoadAdSequence(string sequence)
	{
		// A last token that is a number is the index stored by EndOfAd, e.g. "admob.banner.3".
		List<string> tokens = new List<string>(sequence.Split(new char[]{'.'}, System.StringSplitOptions.RemoveEmptyEntries));
		int start = 0;
		if(tokens.Count > 1 && int.TryParse(tokens[tokens.Count - 1], out start))
			tokens.RemoveAt(tokens.Count - 1);
		FillSequenceWithTags(tokens.ToArray(), start, tokens.Count);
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

	/// <summary>
	/// The ad at the current position of the sequence.
	/// </summary>
	public Ad Current
	{
		get { return adQueue.Peek(); }
	}

	/// <summary>
	/// Moves to the next ad, back to the first after the last, and returns it.
	/// </summary>
	public virtual Ad Next()
	{
		Rotate();
		return adQueue.Peek();
	}

	void Rotate()
	{
		adQueue.Enqueue(adQueue.Dequeue());
		index = (index + 1) % adQueue.Count;
	}

	public void FillSequenceWithTags(string[] tags, int index, int count)
	{
		adQueue.Clear();
		this.index = 0;
		for(int i = 0; i < count; i++)
			adQueue.Enqueue(new Ad(tags[i]));
		for(int i = 0; count > 0 && i < index % count; i++)
			Rotate();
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
		adName = null;
		adLocation = null;
		adAlternative = null;
		adParams = null;
		alwaysMoreGames = false;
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
		// "name&location&params"
		string[] parts = name.Split(separatos);
		adName = parts[0];
		adNameToSend = adName;
		adLocation = parts.Length > 1 ? parts[1] : null;
		adParams = parts.Length > 2 ? parts[2] : null;
	}

	public Ad()
	{
	}

	public Ad(string key, IAdsProvider provider, bool active)
	{
		adName = key;
		adNameToSend = key;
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
	public Dictionary<string, float> adVariantsWeights = new Dictionary<string, float>();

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
		set { locked = value; Provider.IsProviderEnable = !value; }
	}

	bool locked;

	/// <summary>
	/// Off while the app is in the background, on again when it returns unless the ad is locked.
	/// </summary>
	public void RefreshProvider(bool active)
	{
		Provider.IsProviderEnable = active && !locked;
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
