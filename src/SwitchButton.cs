using UnityEngine;

[RequireComponent( typeof( ObserverCollider ) )]
public partial class SwitchButton : Button
{
	/// <summary>
	/// Initial on/off value, also read by ButtonGroup.
	/// </summary>
	public bool defaultState;
	private bool state;
	private System.Action<SwitchButton> onInit;
	private System.Action<bool, SwitchButton> onStateChange;

	public event System.Action<SwitchButton> Init
	{
		add
		{
			lock (this)
			{
				onInit += value;
			}
		}
		remove
		{
			lock (this)
			{
				onInit -= value;
			}
		}
	}

	public event System.Action<bool, SwitchButton> StateChange
	{
		add
		{
			lock (this)
			{
				onStateChange += value;
			}
		}
		remove
		{
			lock (this)
			{
				onStateChange -= value;
			}
		}
	}

	/// <summary>
	/// Assigning State changes the value without raising StateChange. Subclasses read it for their
	/// visuals.
	/// </summary>
	public bool State
	{
		protected get { return state; }
		set { SetStateWithoutEvent( value ); }
	}

	public override void HandleColliderTouchUp( ObserverTouch touch )
	{
		// Touches that fail CheckTouch are ignored, so the state does not flip.
		if ( !CheckTouch( touch ) ) return;
		base.HandleColliderTouchUp( touch );
		SetState( !state );
	}

	/// <summary>
	/// Init is raised in Awake, so listeners must subscribe in their own Awake to receive it.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		state = defaultState;
		OnInit();
	}

	protected override void Start()
	{
		base.Start();
		SetButtonVisualState();
	}

	/// <summary>
	/// Sets the state and refreshes the visuals without notifying listeners. This avoids loops when
	/// a group resets a button.
	/// </summary>
	public void SetStateWithoutEvent( bool state )
	{
		this.state = state;
		SetButtonVisualState();
	}

	/// <summary>
	/// Sets the state, refreshes the visuals and notifies the StateChange listeners.
	/// </summary>
	public void SetState( bool state )
	{
		this.state = state;
		SetButtonVisualState();
		OnStateChange();
	}

	protected virtual void SetButtonVisualState()
	{
		
	}

	public virtual void OnInit()
	{
		if ( onInit != null )
		{
			onInit.Invoke( this );
		}
	}

	protected virtual void OnStateChange()
	{
		if ( onStateChange != null )
		{
			onStateChange.Invoke( state, this );
		}
	}
}
