/*
 * A MovementHelper subclass holding a private Bounds value and a BoxCollider reference.
 */
using UnityEngine;

public class ChildColliderMovementHelper : MovementHelper
{
    private Bounds gizmoBounds;
    private BoxCollider collider;
}
