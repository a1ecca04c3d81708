/*
 * Keeps one registered component per concrete class, keyed by GetType(); subclasses call
 * RegisterInstance and RemoveInstance themselves, and GetInstance<T> gives null until an instance
 * of exactly T registers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Base of components of which one instance is registered for each class.
	/// </summary>
	public class SingletonBehaviour : MonoBehaviour
	{
		private static Dictionary<Type, SingletonBehaviour> instances = new Dictionary<Type, SingletonBehaviour>();
		
		protected static T GetInstance<T>() where T : SingletonBehaviour
		{
			SingletonBehaviour instance;
			instances.TryGetValue(typeof(T), out instance);
			
			return instance as T;
		}
		
		protected void RegisterInstance()
		{
			instances[GetType()] = this;
		}
		
		protected void RemoveInstance()
		{
			SingletonBehaviour instance;
			// Only the instance still registered clears the entry, so removing a replaced older
			// one leaves the newer in place.
			if (instances.TryGetValue(GetType(), out instance) && instance == this)
			{
				instances.Remove(GetType());
			}
		}
	}
}
