/*
 * A StoringMonoBehaviour subclass with a private static instance field that starts null.
 */
using UnityEngine;

public class Road : StoringMonoBehaviour
{
    #region Singleton

    static private Road instance = null;
    #endregion
}
