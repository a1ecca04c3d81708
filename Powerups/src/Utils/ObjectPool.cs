using System.Collections.Generic;

namespace Utils
{
	/// <summary>
	/// Lends objects, reusing a returned one before creating a new one. At most maxPoolObjects wait
	/// in the pool; an object returned beyond that is destroyed.
	/// </summary>
	public abstract class ObjectPool<T>
	{
		public int maxPoolObjects = 10;
		
		private Stack<T> pooledObjects = new Stack<T>();
		
		protected abstract T CreateNewObject();
		
		protected abstract void ActivateObject(T objectToActivate);
		
		protected abstract void DeactivateObject(T objectToDeactivate);
		
		protected abstract void DestroyObject(T objectToDestroy);
		
		protected internal T BorrowObject()
		{
			T borrowedObject = pooledObjects.Count > 0 ? pooledObjects.Pop() : CreateNewObject();
			ActivateObject(borrowedObject);
			
			return borrowedObject;
		}
		
		protected void ReturnObject(T returnedObject)
		{
			if (pooledObjects.Count < maxPoolObjects)
			{
				DeactivateObject(returnedObject);
				pooledObjects.Push(returnedObject);
			}
			else
			{
				DestroyObject(returnedObject);
			}
		}
		
		public virtual void Destroy()
		{
			while (pooledObjects.Count > 0)
			{
				DestroyObject(pooledObjects.Pop());
			}
		}
	}
}
