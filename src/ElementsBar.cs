/*
 * Edit-mode tool that keeps a bar of exSprite children at elementCount copies, spaces them evenly
 * across bounds.size.x, and reports a 0 to 1 fill through ValueChange. Start does the layout
 * outside play mode, and OnDrawGizmosSelected redoes it while updateDuringEdit is set. Value sets
 * the fraction directly; ValueInt sets a count of elements.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ElementsBar : MonoBehaviour
{
	public enum BarOrientation { LeftToRight, RightToLeft }

	public BarOrientation orientation = BarOrientation.LeftToRight;
	public int elementCount = 10;
	public Bounds bounds;
	private BoxCollider boxCollider;

	public exSprite[] elements;
	public float val;
	public bool updateDuringEdit = false;

	public event System.Action<float> ValueChange;

	public float Value
	{
		set
		{
			this.val = value;
			OnValueChange();
		}
	}
	public int ValueInt
	{
		set
		{
			// A count becomes a fraction: 3 of 10 elements gives 0.3.
			this.val = value / (float)elementCount;
			OnValueChange();
		}
	}

	private void Start()
	{
		if (!Application.isPlaying)
		{
			MatchBarVisuals();
			SetElementPlacement();
		}
	}

	private void OnDrawGizmosSelected()
	{
		if (updateDuringEdit)
		{
			MatchBarVisuals();
			SetElementPlacement();
			OnValueChange();
		}
	}

	private void MatchBarVisuals()
	{
		MatchElementCount();
		// Puts the bar at the parent's x and y but keeps its own z. RightToLeft turns it 180
		// degrees about z, so the layout runs the other way.
		transform.position = transform.parent.position.SetZ( transform.position.z );
		transform.localRotation = Quaternion.Euler( 0, 0, orientation == BarOrientation.LeftToRight ? 0 : 180 );
	}

	private void MatchElementCount()
	{
		elements = GetComponentsInChildren<exSprite>();
		if ( elements.Length != elementCount )
		{
			Debug.LogWarning( "Recalculating sprites..." );
			// The rebuild is capped at five passes, so the loop ends even if the child count never
			// matches.
			int i = 5;
			while ( elements.Length != elementCount )
			{
				int j = 0;

				if ( i <= 0 ) break;
				// Surplus children are destroyed from the front. The children are re-read after
				// each DestroyImmediate, so indexes match the live list.
				while ( elements.Length > elementCount )
				{
					j %= elements.Length;
					DestroyImmediate( elements[j].gameObject );
					elements = GetComponentsInChildren<exSprite>();
					if ( j + 1 >= elements.Length ) j = elements.Length - 1;
				}

				foreach ( var element in elements )
				{
					if ( element.name.Contains( "(Clone)" ) )
					{
						element.name = element.name.Replace( "(Clone)", "" );
					}
				}

				int k = 0;
				// Missing children are cloned round robin from the existing ones, so at least one
				// exSprite child must exist to copy from.
				while ( elements.Length < elementCount )
				{
					var element = Instantiate( elements[k].gameObject, Vector3.zero, Quaternion.identity ) as GameObject;
					element.name = elements[k].name;
					element.transform.parent = transform;
					element.transform.localRotation = Quaternion.identity;
					element.transform.localScale = Vector3.one;
					elements = GetComponentsInChildren<exSprite>();

					k++;
					if ( k >= elements.Length ) k = 0;
				}

				// Each pass lays the children one unit apart and appends its index to each name.
				for ( j = 0; j < elements.Length; j++ )
				{
					elements[j].transform.localPosition = Vector3.right * j;
					elements[j].name = elements[j].name + "_" + j;
				}

				i--;
			}
		}
	}

	private void SetElementPlacement()
	{
		// This expects elements to hold at least elementCount entries, which MatchBarVisuals sets
		// up before it.
		for ( int i = 0; i < elementCount; i++ )
		{
			GameObject element = elements[i].gameObject;
			element.transform.localRotation = Quaternion.identity;
			// Slot i is centred in its share of the width, measured from the left edge. With width
			// 10 and 10 elements, element 0 sits at -4.5 and element 9 at 4.5, each at scale 1.
			element.transform.localPosition = Vector3.right * ( ( bounds.size.x / elementCount ) * i ) +
				Vector3.right * ( ( bounds.size.x / elementCount ) * 0.5f ) - Vector3.right * ( ( bounds.size.x * 0.5f ) );
			element.transform.localScale = Vector3.one * ( bounds.size.x / elementCount );
		}
	}

	private void OnValueChange()
	{
		if ( ValueChange != null )
		{
			ValueChange.Invoke( val );
		}
	}
}
