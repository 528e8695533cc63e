using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity adds these components automatically when SlideList is attached, so the collider fields can
/// expect them on the same GameObject.
/// </summary>
[RequireComponent(typeof(ObserverCollider))]
[RequireComponent(typeof(BoxCollider))]
public class SlideList : StoringMonoBehaviour
{
    public Alignment alignment;
    public Direction direction;
    public SlideMode slideMode;
    public bool blockOneElement;
    public float depthElementOffset;
    public bool matchColliderToVisibleArea;
    private int intAlignment;
    private int intDirection;
    private ObserverCollider observerCollider;
    private BoxCollider boxCollider;
    /// <summary>
    /// A public field, so Unity serializes it and shows it in the Inspector alongside the layout
    /// settings.
    /// </summary>
    public List<ListElement> elements;
    private float slideSpeedBase;
    private float slideSpeed;
    private float fingerVelocity;
    private float changeFingerVelocity;
    private float fingerDistance;
    private int startingFocusedElement;
    private float previousTime;
    private float realTime;
    private float sliderPositionMin;
    private float sliderPositionMax;
    private bool isMoving;
    private bool cantMoving;
    private Transform parent;
    private Camera guiCamera;
    /// <summary>
    /// Backing delegates for the events below, invoked by the matching On methods.
    /// </summary>
    private Action beginMove;
    private Action<int> focusChange;
    private Action<ListElement> elementAdded;
    private Action listCleared;
    private Vector2 visibleArea;

    /// <summary>
    /// The list manager that fills this list; set by ListManager.
    /// </summary>
    [NonSerialized]
    public ListManager man;

    /// <summary>
    /// Raised when SwitchToElementByOne steps forward or back.
    /// </summary>
    public event Action<Button> GotoNextFocus;
    public event Action<Button> GotoPreviousFocus;

    /// <summary>
    /// Number of element slots (pages) in the list.
    /// </summary>
    public int ListSize { get; set; }

    public int FocusedElementIndex { get; private set; }

    public event Action BeginMove
    {
        add
        {
        }
        remove
        {
        }
    }

    public event Action<int> FocusChange
    {
        add
        {
        }
        remove
        {
        }
    }

    public event Action<ListElement> ElementAdded
    {
        add
        {
        }
        remove
        {
        }
    }

    public event Action ListCleared
    {
        add
        {
        }
        remove
        {
        }
    }

    public event Action<Vector2> ListVisibleAreaChanged
    {
        add
        {
        }
        remove
        {
        }
    }

    /// <summary>
    /// Other names for BeginMove, FocusChange, ElementAdded and ListVisibleAreaChanged.
    /// </summary>
    public event Action ListBeginMove
    {
        add { BeginMove += value; }
        remove { BeginMove -= value; }
    }

    public event Action<int> FocusChanged
    {
        add { FocusChange += value; }
        remove { FocusChange -= value; }
    }

    public event Action<ListElement> SlideStateChanged
    {
        add { ElementAdded += value; }
        remove { ElementAdded -= value; }
    }

    public event Action<Vector2> SlideFinished
    {
        add { ListVisibleAreaChanged += value; }
        remove { ListVisibleAreaChanged -= value; }
    }

    public Vector2 VisibleArea
    {
        get { return visibleArea; }
        set
        {
        }
    }

    /// <summary>
    /// Overrides the base class Awake, so Unity calls this instead of the base version; any base
    /// setup runs only if this calls it.
    /// </summary>
    protected override void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnDrawGizmos()
    {
    }

    private void HandleObserverColliderBeginMove(ObserverTouch touch)
    {
    }

    private void HandleObserverColliderMoving(ObserverTouch touch)
    {
    }

    private void HandleObserverColliderEndMove(ObserverTouch touch)
    {
    }

    private void MoveList()
    {
    }

    private void MoveElements()
    {
    }

    private void ApplyPositionLerp()
    {
    }

    private void MoveListTogether()
    {
    }

    private void CalculateMovementSpeed()
    {
    }

    private void ClampPositionToBounds()
    {
    }

    private void SetMovementBounds(float lastElementPosition)
    {
    }

    public void AddElement(ListElement element)
    {
    }

    /// <summary>
    /// Overload without the animate flag, which it presumably forwards to the two-argument version.
    /// </summary>
    public void SetCurrentElement(int element)
    {
    }

    public void SetCurrentElement(int element, bool animate)
    {
    }

    /// <summary>
    /// The parameter name shadows the direction field, so inside this method the bare name refers
    /// to the argument.
    /// </summary>
    public void SwitchToElementByOne(int direction)
    {
    }

    public void ClearList()
    {
    }

    /// <summary>
    /// Focuses the element whose transform is given.
    /// </summary>
    public void SetFocus(Transform element)
    {
    }

    /// <summary>
    /// Stops any slide; the focused index is kept.
    /// </summary>
    public void ClearFocus()
    {
    }

    public void RemoveLists()
    {
        ClearList();
    }

    private void SetUpelementsColliders(ListElement element)
    {
    }

    public void DisconnectElementsColliders(ListElement element)
    {
    }

    private void SetColliderEvents(ObserverCollider collider)
    {
    }

    public void RemoveColliderEvents(ObserverCollider collider)
    {
    }

    private void SetBoxCollider()
    {
    }

    private void SetIntEnums()
    {
    }

    private void CreateParent()
    {
    }

    private void OnBeginMove()
    {
    }

    public void OnFocusChange()
    {
    }

    private void OnElementAdded(ListElement listElement)
    {
    }

    private void OnListCleared()
    {
    }

    private void OnListVisibleAreaChanged(Vector2 visibleArea)
    {
    }

    /// <summary>
    /// Together is the only mode declared, so slideMode can hold no other named value.
    /// </summary>
    public enum SlideMode
    {
        Together,
    }
}
