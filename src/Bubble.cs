/*
 * Holds one public flag, isFreezed, on a bubble's game object.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
    public bool isFreezed;
}
