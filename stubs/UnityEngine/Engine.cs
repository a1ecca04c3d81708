// Stand-in for the engine's player loop, which the host drives: RunFrame advances game time by a
// delta and calls Start, Update, the coroutines, LateUpdate and OnGUI in Unity's order, then
// carries out the frame's Destroy calls. Reset unloads the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> sceneObjects = new List<GameObject>();
		private static List<Object> pendingDestroy = new List<Object>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void RunFrame(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			// Game time takes the delta as given, with no upper bound, unlike Unity, which caps
			// deltaTime at Time.maximumDeltaTime.
			Time.time += deltaTime;

			foreach (MonoBehaviour behaviour in LiveBehaviours())
			{
				if (!behaviour.started && behaviour.live)
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			}
			CallStarted("Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (IsReady(coroutine))
				{
					Step(coroutine);
				}
			}
			coroutines.RemoveAll(delegate(Coroutine coroutine) { return coroutine.done; });
			CallStarted("LateUpdate");
			GUI.labels.Clear();
			// Calls OnGUI once a frame; Unity calls it at least twice a frame, for layout and
			// repaint, and again for each input event.
			CallStarted("OnGUI");

			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		public static void Reset()
		{
			foreach (GameObject gameObject in sceneObjects.ToArray())
			{
				if (gameObject.transform.parent == null)
				{
					DestroyNow(gameObject);
				}
			}
			pendingDestroy.Clear();
			coroutines.Clear();
			GUI.labels.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
		}

		private static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in sceneObjects)
			{
				foreach (Component component in gameObject.components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.live)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		private static void CallStarted(string methodName)
		{
			foreach (MonoBehaviour behaviour in LiveBehaviours())
			{
				if (behaviour.started && behaviour.live)
				{
					Call(behaviour, methodName, null);
				}
			}
		}

		internal static void Call(Component component, string methodName, object value)
		{
			int parameterCount = value == null ? 0 : 1;
			string key = component.GetType().FullName + "." + methodName + "/" + parameterCount;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type type = component.GetType(); method == null && type != typeof(Object); type = type.BaseType)
				{
					foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (candidate.Name == methodName && candidate.GetParameters().Length == parameterCount)
						{
							method = candidate;
						}
					}
				}
				methods[key] = method;
			}
			if (method != null)
			{
				try
				{
					method.Invoke(component, value == null ? null : new object[] { value });
				}
				catch (TargetInvocationException exception)
				{
					// Rethrows the script's own exception, which ends RunFrame at once; Unity logs
					// it and carries on with the other scripts and the rest of the frame.
					ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
				}
			}
		}

		internal static void Awaken(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && !behaviour.awoken && component.gameObject.activeInHierarchy)
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake", null);
				UpdateLive(behaviour);
			}
		}

		internal static void UpdateLive(Behaviour behaviour)
		{
			bool live = behaviour.awoken && behaviour.isEnabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
			if (live != behaviour.live)
			{
				behaviour.live = live;
				Call(behaviour, live ? "OnEnable" : "OnDisable", null);
			}
		}

		internal static void UpdateLiveTree(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null && !behaviour.awoken)
				{
					Awaken(behaviour);
				}
				else if (behaviour != null)
				{
					UpdateLive(behaviour);
				}
			}
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				UpdateLiveTree(gameObject.transform.GetChild(i).gameObject);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj != null)
			{
				pendingDestroy.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			GameObject gameObject = obj as GameObject;
			if (gameObject == null)
			{
				Component component = (Component)obj;
				component.destroyed = true;
				EndBehaviour(component);
				component.gameObject.components.Remove(component);
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(gameObject, tree);
			gameObject.beingDestroyed = true;
			UpdateLiveTree(gameObject);
			foreach (GameObject node in tree)
			{
				if (node.destroyed)
				{
					continue;
				}
				foreach (Component component in node.components.ToArray())
				{
					component.destroyed = true;
					EndBehaviour(component);
				}
				node.destroyed = true;
				sceneObjects.Remove(node);
			}
			gameObject.transform.SetParent(null, false);
		}

		private static void EndBehaviour(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			if ((object)behaviour != null && behaviour.awoken)
			{
				UpdateLive(behaviour);
				Call(behaviour, "OnDestroy", null);
			}
		}

		private static void CollectTree(GameObject gameObject, List<GameObject> tree)
		{
			tree.Add(gameObject);
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				CollectTree(gameObject.transform.GetChild(i).gameObject, tree);
			}
		}

		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, null, clones);
			clone.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in clones)
			{
				Component component = pair.Value as Component;
				if (component != null && !(component is Transform))
				{
					CopyFields(pair.Key, component, clones);
				}
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(clone, tree);
			foreach (GameObject node in tree)
			{
				foreach (Component component in node.components.ToArray())
				{
					Awaken(component);
				}
			}
			return clone;
		}

		private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> clones)
		{
			GameObject clone = new GameObject(original.name);
			clone.SetActive(original.activeSelf);
			clone.layer = original.layer;
			clone.tag = original.tag;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.rotation = original.transform.rotation;
			if (parent != null)
			{
				clone.transform.SetParent(parent, false);
			}
			clones[original] = clone;
			clones[original.transform] = clone.transform;
			foreach (Component component in original.components)
			{
				if (!(component is Transform))
				{
					clones[component] = clone.AttachComponent(component.GetType());
				}
			}
			for (int i = 0; i < original.transform.childCount; i++)
			{
				CloneTree(original.transform.GetChild(i).gameObject, clone.transform, clones);
			}
			return clone;
		}

		/// <summary>
		/// Copies every field, private and unserialized ones too, and shares lists and arrays with
		/// the original. Unity's Instantiate copies only serialized fields and gives the clone its
		/// own lists. References into the copied tree are pointed at their clones, as in Unity.
		/// </summary>
		private static void CopyFields(Object original, Component clone, Dictionary<Object, Object> clones)
		{
			for (Type type = clone.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(original);
					Object reference = value as Object;
					Object cloned;
					if (reference != null && clones.TryGetValue(reference, out cloned))
					{
						value = cloned;
					}
					field.SetValue(clone, value);
				}
			}
			Behaviour behaviour = clone as Behaviour;
			if (behaviour != null)
			{
				behaviour.isEnabled = ((Behaviour)original).isEnabled;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.owner = owner;
			coroutine.routines.Push(routine);
			Step(coroutine);
			if (!coroutine.done)
			{
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		private static bool IsReady(Coroutine coroutine)
		{
			if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy)
			{
				coroutine.done = true;
				return false;
			}
			return Time.frameCount >= coroutine.resumeFrame && Time.time >= coroutine.resumeTime
				&& (coroutine.request == null || coroutine.request.isDone);
		}

		private static void Step(Coroutine coroutine)
		{
			while (coroutine.routines.Count > 0)
			{
				IEnumerator routine = coroutine.routines.Peek();
				if (!routine.MoveNext())
				{
					coroutine.routines.Pop();
					continue;
				}
				IEnumerator nested = routine.Current as IEnumerator;
				if (nested != null)
				{
					coroutine.routines.Push(nested);
					continue;
				}
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutine.resumeFrame = Time.frameCount + 1;
				coroutine.resumeTime = wait == null ? 0f : Time.time + wait.seconds;
				coroutine.request = routine.Current as WWW;
				return;
			}
			coroutine.done = true;
		}
	}
}
