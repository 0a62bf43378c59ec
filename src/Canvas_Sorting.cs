/*
 * Caches the Canvas component of this GameObject when it wakes.
 */
using UnityEngine;

public class Canvas_Sorting : MonoBehaviour
{
    Canvas canvas;
    void Awake()
    {
        canvas = GetComponent<Canvas>();
    }
}
