/*
 * A LevelElement with a collision penalty that defaults to zero, and a virtual collision reaction
 * that does nothing unless overridden.
 */
using UnityEngine;

public class Obstacle : LevelElement
{
    public float collisionPenalty = 0;

    public virtual void ReactToCollision(Collision collision)
    {
        return;
    }
}
