// Stand-in for the engine's UnityEngine.MonoBehaviour: the base of the game's scripts, whose
// Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable and OnDestroy the engine calls.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}
}
