/*
 * Lays out ListElement objects in a row along one axis under a generated "Elements" container, and
 * slides that container with touch drags reported by its own ObserverCollider and those inside its
 * elements. During a drag the container follows the finger directly. On release a target index is
 * chosen, and SetCurrentElement either snaps to it or sets isMoving so that Update's MoveList
 * eases there at a speed raised by the last finger velocity. Every position is a dot product with
 * Axis, and the container rests at the negative of the focused element's position. Awake must
 * build the container before elements are added, since AddElement parents them to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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
    /// <summary>
    /// Cached once in Awake by SetIntEnums, so changing alignment or direction later has no effect;
    /// intDirection multiplies the element spacing and the one-step release move.
    /// </summary>
    private int intAlignment;
    private int intDirection;
    private ObserverCollider observerCollider;
    private BoxCollider boxCollider;
    public List<ListElement> elements;
    /// <summary>
    /// Units per second along Axis; slideSpeed is raised by finger speed during a drag and reset to
    /// this on arrival.
    /// </summary>
    private float slideSpeedBase;
    private float slideSpeed;
    private float fingerVelocity;
    /// <summary>
    /// Whatever the name says, this holds the finger's movement along Axis for the latest move
    /// event, not a rate.
    /// </summary>
    private float changeFingerVelocity;
    private float fingerDistance;
    private int startingFocusedElement;
    /// <summary>
    /// Both taken from realtimeSinceStartup in Update, so slide timing ignores Time.timeScale.
    /// </summary>
    private float previousTime;
    private float realTime;
    /// <summary>
    /// The container may range between 0 and the negative of the last element's position, whichever
    /// is smaller or larger.
    /// </summary>
    private float sliderPositionMin;
    private float sliderPositionMax;
    private bool isMoving;
    private bool cantMoving;
    private bool isDragging;
    private Transform parent;
    private Camera guiCamera;
    private Action beginMove;
    private Action<int> focusChange;
    private Action<ListElement> elementAdded;
    private Action listCleared;
    private Action<Vector2> listVisibleAreaChanged;
    private Vector2 visibleArea;

    /// <summary>
    /// The list manager that fills this list; set by ListManager.
    /// </summary>
    [NonSerialized]
    public ListManager manager;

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
            beginMove += value;
        }
        remove
        {
            beginMove -= value;
        }
    }

    public event Action<int> FocusChange
    {
        add
        {
            focusChange += value;
        }
        remove
        {
            focusChange -= value;
        }
    }

    public event Action<ListElement> ElementAdded
    {
        add
        {
            elementAdded += value;
        }
        remove
        {
            elementAdded -= value;
        }
    }

    public event Action ListCleared
    {
        add
        {
            listCleared += value;
        }
        remove
        {
            listCleared -= value;
        }
    }

    public event Action<Vector2> ListVisibleAreaChanged
    {
        add
        {
            listVisibleAreaChanged += value;
        }
        remove
        {
            listVisibleAreaChanged -= value;
        }
    }

    /// <summary>
    /// Elements already added keep their spacing; only later AddElement calls read the new area.
    /// </summary>
    public Vector2 VisibleArea
    {
        get { return visibleArea; }
        set
        {
            visibleArea = value;
            SetBoxCollider();
            OnListVisibleAreaChanged(value);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        observerCollider = GetComponent<ObserverCollider>();
        boxCollider = GetComponent<BoxCollider>();
        SetIntEnums();
        CreateParent();
        SetColliderEvents(observerCollider);
        slideSpeedBase = 10f;
        slideSpeed = slideSpeedBase;

        // Elements filled in the Inspector are laid out like added ones.
        List<ListElement> startElements = elements;
        // Emptied first so AddElement's count-based spacing restarts at zero and no element ends
        // up in the list twice.
        elements = new List<ListElement>();
        if (startElements != null)
            foreach (ListElement element in startElements)
                AddElement(element);
        // Snaps without animation; with no elements SetCurrentElement returns at once.
        SetCurrentElement(startingFocusedElement, false);
    }

    private void Start()
    {
        // Repeated here so an area set in the Inspector, which never went through the VisibleArea
        // setter, still sizes the collider.
        SetBoxCollider();
    }

    private void Update()
    {
        // Times are shifted before MoveList so that it steps by this frame's real duration.
        previousTime = realTime;
        realTime = Time.realtimeSinceStartup;
        MoveList();
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, visibleArea);
    }

    private void HandleObserverColliderBeginMove(ObserverTouch touch)
    {
        // Set when the list holds one element or none; such drags are ignored and BeginMove is not
        // raised.
        if (cantMoving)
            return;
        isDragging = true;
        isMoving = true;
        fingerDistance = 0;
        fingerVelocity = 0;
        OnBeginMove();
    }

    private void HandleObserverColliderMoving(ObserverTouch touch)
    {
        if (!isDragging)
            return;
        // Only the part of the finger's motion along Axis counts; movement across it is dropped.
        changeFingerVelocity = Vector3.Dot(touch.CurrWorldPos - touch.PrevWorldPos, Axis);
        fingerDistance += changeFingerVelocity;
        CalculateMovementSpeed();
        MoveElements();
    }

    private void HandleObserverColliderEndMove(ObserverTouch touch)
    {
        if (!isDragging)
            return;
        isDragging = false;
        // The list took this finger over: a button it began on is not pressed on its release.
        touch.CurrentState = FingerState.Disabled;

        int target = FocusedElementIndex;
        if (blockOneElement)
        {
            // At most one element on, against the finger's way.
            target -= Math.Sign(fingerDistance) * intDirection;
        }
        else
        {
            // The element nearest to the list's position now.
            float position = -Vector3.Dot(parent.localPosition, Axis);
            for (int i = 0; i < elements.Count; i++)
                if (Mathf.Abs(ElementPosition(i) - position) < Mathf.Abs(ElementPosition(target) - position))
                    target = i;
        }
        SetCurrentElement(target, true);
    }

    private void MoveList()
    {
        // While dragging, the finger moves the container itself, so easing waits for release.
        if (!isMoving || isDragging)
            return;
        ApplyPositionLerp();
        ClampPositionToBounds();
        // On arrival the boosted speed is dropped and FocusChange fires, once per completed slide.
        if (Mathf.Approximately(Vector3.Dot(parent.localPosition, Axis), -ElementPosition(FocusedElementIndex)))
        {
            isMoving = false;
            slideSpeed = slideSpeedBase;
            OnFocusChange();
        }
    }

    private void MoveElements()
    {
        switch (slideMode)
        {
            case SlideMode.Together:
                MoveListTogether();
                break;
        }
    }

    private void ApplyPositionLerp()
    {
        float position = Vector3.Dot(parent.localPosition, Axis);
        // MoveTowards never overshoots; at speed 10 and a 0.02 s frame the container moves at most
        // 0.2 units.
        float next = Mathf.MoveTowards(position, -ElementPosition(FocusedElementIndex), slideSpeed * (realTime - previousTime));
        parent.localPosition += Axis * (next - position);
    }

    private void MoveListTogether()
    {
        parent.localPosition += Axis * changeFingerVelocity;
    }

    private void CalculateMovementSpeed()
    {
        // Two move events in one frame give a zero time step, so the previous velocity is kept
        // rather than dividing by zero.
        if (realTime > previousTime)
            fingerVelocity = changeFingerVelocity / (realTime - previousTime);
        // Example: 0.5 units over 0.02 s gives velocity 25 and slideSpeed 35 for the release
        // slide.
        slideSpeed = slideSpeedBase + Mathf.Abs(fingerVelocity);
    }

    private void ClampPositionToBounds()
    {
        float position = Vector3.Dot(parent.localPosition, Axis);
        // Only the Axis component is clamped; the other coordinates stay as they are.
        parent.localPosition += Axis * (Mathf.Clamp(position, sliderPositionMin, sliderPositionMax) - position);
    }

    private void SetMovementBounds(float lastElementPosition)
    {
        // Example: last element at 6 gives min -6 and max 0; at -6 it gives min 0 and max 6.
        sliderPositionMin = Mathf.Min(0, -lastElementPosition);
        sliderPositionMax = Mathf.Max(0, -lastElementPosition);
        cantMoving = elements.Count <= 1;
    }

    public void AddElement(ListElement element)
    {
        // Init runs before Bounds is read for the spacing below.
        element.Init();

        // Each element one visible area (or, without one, its own size) on from the one before.
        float position = 0;
        if (elements.Count > 0)
        {
            float spacing = Vector3.Dot(visibleArea, Axis);
            // Without a visible area along Axis, the new element's own size is used; example: area
            // (4, 3) horizontal, previous at 8, intDirection 1 places it at 12.
            if (spacing <= 0)
                spacing = Vector3.Dot(element.Bounds.size, Axis);
            position = ElementPosition(elements.Count - 1) + spacing * intDirection;
        }
        element.transform.parent = parent;
        // Each later element is pushed toward negative z by its index times depthElementOffset.
        element.transform.localPosition = Axis * position + Vector3.back * depthElementOffset * elements.Count;

        elements.Add(element);
        ListSize = elements.Count;
        SetUpelementsColliders(element);
        // The new element is always the last, so its position sets the far bound.
        SetMovementBounds(position);
        OnElementAdded(element);
    }

    /// <summary>
    /// Overload without the animate flag: forwards to the two-argument version, animated.
    /// </summary>
    public void SetCurrentElement(int element)
    {
        SetCurrentElement(element, true);
    }

    public void SetCurrentElement(int element, bool animate)
    {
        if (elements.Count == 0)
            return;
        // An index of -1, or one past the end, lands on the nearest valid element.
        FocusedElementIndex = Mathf.Clamp(element, 0, elements.Count - 1);
        if (animate)
        {
            // MoveList slides there and tells of the focus on arrival.
            isMoving = true;
            return;
        }
        parent.localPosition = Axis * -ElementPosition(FocusedElementIndex);
        isMoving = false;
        OnFocusChange();
    }

    public void SwitchToElementByOne(int direction)
    {
        // The step events fire with a null button even when clamping keeps the index; a direction
        // of 0 raises GotoPreviousFocus.
        SetCurrentElement(FocusedElementIndex + Math.Sign(direction));
        if (direction > 0)
        {
            if (GotoNextFocus != null)
                GotoNextFocus(null);
        }
        else if (GotoPreviousFocus != null)
            GotoPreviousFocus(null);
    }

    public void ClearList()
    {
        foreach (ListElement element in elements)
        {
            // Handlers are removed before Destroy, which Unity defers to the end of the frame.
            DisconnectElementsColliders(element);
            Destroy(element.gameObject);
        }
        elements.Clear();
        ListSize = 0;
        parent.localPosition = Vector3.zero;
        isMoving = false;
        isDragging = false;
        // Bounds collapse to 0 and cantMoving becomes true, so drags are ignored until elements
        // are added again.
        SetMovementBounds(0);
        OnListCleared();
    }

    /// <summary>
    /// Focuses the element whose transform is given.
    /// </summary>
    public void SetFocus(Transform element)
    {
        // FindIndex gives -1 for a transform not in the list, which SetCurrentElement clamps to 0.
        SetCurrentElement(elements.FindIndex(e => e.transform == element));
    }

    /// <summary>
    /// Stops any slide; the focused index is kept.
    /// </summary>
    public void ClearFocus()
    {
        // The container stays wherever it is, and no FocusChange is raised.
        isMoving = false;
        isDragging = false;
    }

    public void RemoveLists()
    {
        ClearList();
    }

    private void SetUpelementsColliders(ListElement element)
    {
        // Inactive children are included, so colliders switched on later still drive the list.
        foreach (ObserverCollider collider in element.GetComponentsInChildren<ObserverCollider>(true))
            SetColliderEvents(collider);
    }

    public void DisconnectElementsColliders(ListElement element)
    {
        foreach (ObserverCollider collider in element.GetComponentsInChildren<ObserverCollider>(true))
            RemoveColliderEvents(collider);
    }

    private void SetColliderEvents(ObserverCollider collider)
    {
        // The list's own collider is wired in Awake and is not unwired by ClearList, which only
        // touches element colliders.
        collider.BeginMoveEvent += HandleObserverColliderBeginMove;
        collider.MovingTouchEvent += HandleObserverColliderMoving;
        collider.EndMoveEvent += HandleObserverColliderEndMove;
    }

    public void RemoveColliderEvents(ObserverCollider collider)
    {
        collider.BeginMoveEvent -= HandleObserverColliderBeginMove;
        collider.MovingTouchEvent -= HandleObserverColliderMoving;
        collider.EndMoveEvent -= HandleObserverColliderEndMove;
    }

    private void SetBoxCollider()
    {
        if (!matchColliderToVisibleArea)
            return;
        // The depth along z is kept, and the collider is centred on the list.
        boxCollider.size = new Vector3(visibleArea.x, visibleArea.y, boxCollider.size.z);
        boxCollider.center = Vector3.zero;
    }

    private void SetIntEnums()
    {
        intAlignment = (int)alignment;
        intDirection = (int)direction;
    }

    private void CreateParent()
    {
        // An identity local transform makes the container's offset along Axis equal to the slide
        // in the list's own space.
        parent = new GameObject("Elements").transform;
        parent.parent = transform;
        parent.localPosition = Vector3.zero;
        parent.localRotation = Quaternion.identity;
        parent.localScale = Vector3.one;
    }

    private void OnBeginMove()
    {
        if (beginMove != null)
            beginMove();
    }

    public void OnFocusChange()
    {
        if (focusChange != null)
            focusChange(FocusedElementIndex);
    }

    private void OnElementAdded(ListElement listElement)
    {
        if (elementAdded != null)
            elementAdded(listElement);
    }

    private void OnListCleared()
    {
        if (listCleared != null)
            listCleared();
    }

    private void OnListVisibleAreaChanged(Vector2 visibleArea)
    {
        if (listVisibleAreaChanged != null)
            listVisibleAreaChanged(visibleArea);
    }

    /// <summary>
    /// The unit vector of the alignment axis, and an element's place along it.
    /// </summary>
    private Vector3 Axis
    {
        // Any alignment other than Horizontal is treated as vertical.
        get { return intAlignment == (int)Alignment.Horizontal ? Vector3.right : Vector3.up; }
    }

    private float ElementPosition(int index)
    {
        // Read back from the transform, so it returns the layout that AddElement set.
        return Vector3.Dot(elements[index].transform.localPosition, Axis);
    }

    public enum SlideMode
    {
        Together,
    }
}
