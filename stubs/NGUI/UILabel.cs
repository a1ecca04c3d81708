// Stand-in for NGUI's UILabel: the text it would draw.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
