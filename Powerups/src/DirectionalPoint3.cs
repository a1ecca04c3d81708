/*
 * Pairs a position with an orientation, and forward rotates the +Z axis by that orientation, so
 * zero faces +Z from the origin.
 */
using UnityEngine;

public struct DirectionalPoint3
{
    public static readonly DirectionalPoint3 zero = new DirectionalPoint3(Vector3.zero, Quaternion.identity);

    public Vector3 position;
    public Quaternion rotation;

    public DirectionalPoint3(Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }

    public Vector3 forward {
        get {
            return rotation * Vector3.forward;
        }
    }
}
