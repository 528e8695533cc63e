/*
 * Serializable pair of flags choosing whether scale and rotation are animated.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationAspects
{
    public bool animateScale;
    public bool animateRotation;
}
