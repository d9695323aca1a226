/*
 * Marks a car's front and back points so its heading can be derived.
 */
using UnityEngine;

public class CarDirection : MonoBehaviour
{
    public Transform front;
    public Transform back;
}
