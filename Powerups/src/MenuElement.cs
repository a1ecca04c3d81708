using UnityEngine;

/// <summary>
/// Base of the menu screens.
/// </summary>
public class MenuElement : MonoBehaviour
{
}
