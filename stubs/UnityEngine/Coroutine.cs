// Stand-in for the engine's UnityEngine.Coroutine: a running IEnumerator, resumed by the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal int resumeFrame;
		internal float resumeTime;
		internal WWW request;
		internal bool done;
	}
}
