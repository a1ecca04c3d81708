using UnityEngine;

/// <summary>
/// An animation played when a power-up starts.
/// </summary>
public class PowerupAnimation : MonoBehaviour
{
}
