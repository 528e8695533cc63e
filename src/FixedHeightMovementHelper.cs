/*
 * Declares no members, so it behaves exactly as its MovementHelper base.
 */
using UnityEngine;

public class FixedHeightMovementHelper : MovementHelper
{
}
