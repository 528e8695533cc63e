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
}

public struct Ad
{
	/// <summary>
	/// Static readonly, so every Ad value shares one separator array holding '&amp;'.
	/// </summary>
	static readonly char[] separatos = new char[]{'&'};

	public void Clear()
	{
	}

	string adName;
	string adLocation;
	string[] adAlternative;
	string adParams;
	
	bool alwaysMoreGames;
	
	/// <summary>
	/// Chaining to this() zero-fills every field first, which a struct constructor needs before it
	/// returns.
	/// </summary>
	public Ad(string name) : this()
	{
		
	}
}
