using UnityEngine;

/// <summary>
/// Moves the two state objects between the layerOn and layerOff layers, chosen by the state.
/// </summary>
[RequireComponent( typeof( ObserverCollider ) )]
public class SwitchLayerButton : SwitchButton
{
	/// <summary>
	/// The layer names must exist in the project's layer settings, since NameToLayer is used to
	/// look them up.
	/// </summary>
	public string layerOn = "Automatical_Picked";
	public string layerOff = "Manual_Picked";
	public GameObject[] states;

	protected override void SetButtonVisualState()
	{
		states[0].SetLayerRecursively( LayerMask.NameToLayer( State ? layerOn : layerOff ) );
		states[1].SetLayerRecursively( LayerMask.NameToLayer( State ? layerOff : layerOn ) );
	}
}
