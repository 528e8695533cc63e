/*
 * Switches its children between the GUI and Interface_01 layers by CheckState, checked every frame
 * but applied only on a change. When the first check is on, it subscribes to level loads and to
 * the game finishing. A level load sizes the precision bar and its indicator from the level data,
 * and a finished game moves them into place for the vehicle.
 */
using UnityEngine;

public partial class FinishGameIndicator : MonoBehaviour
{
	public exSprite precisionBar;
	public Transform requiredPrecisionIndicator;

	private bool lastState;

	private string[] layersNames = { "GUI", "Interface_01" };

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
    {
		Init();
    }

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// Comparing with lastState keeps SetState from reassigning layers every frame.
		if ( CheckState() )
		{
			if ( !lastState )
			{
				SetState( true );
			}
		}
		else
		{
			if ( lastState )
			{
				SetState( false );
			}
		}
	}

	/// <summary>
	/// Inits this instance.
	/// </summary>
	private void Init()
	{
		bool state = CheckState();
		SetState( state );

		// The handlers are attached only if the state starts on; OnDestroy removes them either
		// way.
		if ( state )
		{
			LevelManager.LevelLoaded += HandleLevelLoaded;
			GameManager.GameFinished += HandleGameFinished;
		}
	}

	private void OnDestroy()
	{
		LevelManager.LevelLoaded -= HandleLevelLoaded;
		GameManager.GameFinished -= HandleGameFinished;
	}

	/// <summary>
	/// Sets the scale of the bar.
	/// </summary>
	private void SetBarScale()
	{
		precisionBar.transform.localRotation = Quaternion.identity;
		// The bar's x scale is half the target speed window: a window of 4 gives 2.
		precisionBar.transform.localScale = new Vector3( Glob.LevelData.TargetSpeedWindow / 2, 1, 1 );
        
		requiredPrecisionIndicator.transform.localPosition = Vector3.up * 0.05f;
		requiredPrecisionIndicator.transform.localRotation = Quaternion.identity;
		requiredPrecisionIndicator.transform.localScale = new Vector3( 
			( Glob.LevelData.TargetSpeedPrecision < 0 ? 
				Glob.LevelData.PrecisionFor1Star : Glob.LevelData.TargetSpeedPrecision )
			* ( 1 / precisionBar.transform.localScale.x ), 1, 1 );

		requiredPrecisionIndicator.transform.localPosition = Vector3.up * 1.05f;
		requiredPrecisionIndicator.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
		requiredPrecisionIndicator.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		precisionBar.transform.localPosition = Vector3.up * 1;
	}
	
	private void HandleLevelLoaded()
	{
		SetBarScale();
	}
	
	private void HandleGameFinished()
	{
		// This object and the indicator move to the same point, centred for Detroit and shifted
		// 1.75 left for other vehicles.
		transform.position =
		requiredPrecisionIndicator.transform.position = Glob.LevelData.Vehicle == VehicleType.Detroit ? new Vector3( 0, 3.25f, -1 ) : new Vector3( -1.75f, 3.25f, -1 );
		// Other vehicles also turn 90 degrees about z around the world origin; Detroit turns by 0,
		// which leaves it unchanged.
		transform.RotateAround( Glob.LevelData.Vehicle == VehicleType.Detroit ? transform.position : Vector3.zero, Vector3.forward, Glob.LevelData.Vehicle == VehicleType.Detroit ? 0 : 90 );
	}
	
	private void SetState( bool state )
	{
		lastState = state;

		foreach ( Transform child in transform )
		{
			// Uses index 1 (Interface_01) when on and index 0 (GUI) when off. Only direct children
			// change, not deeper descendants.
			child.gameObject.layer = LayerMask.NameToLayer( layersNames[state ? 1 : 0] );
		}
	}
}
