/*
 * Abstract component: subclasses supply jagged text sets and a selector turning a float input into
 * an int.
 */
using UnityEngine;

public abstract class ConditionalText : MonoBehaviour {
	
	public abstract string[][] Texts{ get; }
	
	protected abstract int ConditionSelector(float input);
	
}
