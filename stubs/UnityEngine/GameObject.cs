// Stand-in for the engine's UnityEngine.GameObject: a named node of the scene holding a Transform and
// other components. Prefab assets loaded by Resources are GameObjects outside the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool beingDestroyed;
		private bool isActive = true;

		public int layer { get; set; }

		public string tag { get; set; }

		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			this.isAsset = isAsset;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			if (!isAsset)
			{
				Engine.sceneObjects.Add(this);
			}
		}

		public bool activeSelf
		{
			get { return isActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				return isActive && !isAsset && !beingDestroyed && !destroyed
					&& (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			isActive = value;
			Engine.UpdateLiveTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component component = AttachComponent(type);
			Engine.Awaken(component);
			return component;
		}

		internal Component AttachComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T && !component.destroyed)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Includes inactive children, unlike Unity's default, which skips them.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
			{
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Sends even to an inactive object and is silent when no script has the method, unlike
		/// Unity, which skips inactive objects and by default logs a missing receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour && !component.destroyed)
				{
					Engine.Call(component, methodName, value);
				}
			}
		}
	}
}
