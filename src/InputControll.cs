/*
 * Base for controls that publish a float axis to InputManager under name. The value is pushed on
 * every set and again on each enable, so the axis is current after reactivation.
 */
using UnityEngine;

public class InputControll : MonoBehaviour
{
    public string name;
    private float _Value;
    public float Value
    {
        get { return _Value; }
        protected set
        {
            // Every new value is published at once.
            _Value = value;
            InputManager.Instance.SetAxis( name, _Value );
        }
    }

    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
        InputManager.Instance.SetAxis( name, _Value );
    }
}
