using UnityEngine;

/// <summary>
/// Which network of a Valvitix banner tag must be Admob for the tag to be used; None takes every
/// tag.
/// </summary>
public enum ForcedNetworkType
{
	None,
	Main,
	Reserve
}

/// <summary>
/// What a banner request asks for: where, how big, and which tags and variant may serve it.
/// </summary>
public class BannerParameters
{
	public BannerPosition Position;

	public Vector2 SuggestedSize;

	/// <summary>
	/// When set, the banner is shown only in SuggestedSize; otherwise the size is a hint.
	/// </summary>
	public bool ShowOnlyInSuggestedSize;

	public string[] BannerTags = new string[0];

	public ForcedNetworkType ForcedNetwork = ForcedNetworkType.None;

	/// <summary>
	/// Chance of a promotion banner in the banner sequence.
	/// </summary>
	public float PromotionChance;

	/// <summary>
	/// Variant id of the banner action (StaticContainer.VariantActionIds).
	/// </summary>
	public string VariantId;
}
