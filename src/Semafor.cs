using System.Collections.Generic;

//Semafor is a monitor-ment with syncronization
public class Semafor
{
	int semafor;
	
	public void Block()
	{
		semafor++;
	}
	
	public void Unblock()
	{
		if(semafor > 0) semafor--;
	}
	
	/// <summary>
	/// True while a Block is not yet matched by an Unblock.
	/// </summary>
	public bool Blocked
	{
		get { return semafor > 0; }
	}
	
	/// <summary>
	/// Providers switched off by RegisterProvider; Unlockall switches them on again.
	/// </summary>
	public List<IAdsProvider> blockedProvider = new List<IAdsProvider>();
	
	public void RegisterProvider(IAdsProvider provider)
	{
		provider.IsProviderEnable = false;
		blockedProvider.Add(provider);
	}
	
	public void Unlockall()
	{
		foreach(IAdsProvider provider in blockedProvider)
		{
			provider.IsProviderEnable = true;
		}
		blockedProvider.Clear();
	}
}
