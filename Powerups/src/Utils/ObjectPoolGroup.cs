using System.Collections.Generic;

namespace Utils
{
	/// <summary>
	/// One object pool for each key, created on the first borrow with that key.
	/// </summary>
	public abstract class ObjectPoolGroup<TKey, TPool, TObject> where TPool : ObjectPool<TObject>
	{
		private Dictionary<TKey, TPool> pools = new Dictionary<TKey, TPool>();
		
		protected abstract TPool CreateObjectPool(TKey key);
		
		public TObject BorrowObject(TKey key)
		{
			TPool pool;
			if (!pools.TryGetValue(key, out pool))
			{
				pool = CreateObjectPool(key);
				pools[key] = pool;
			}
			
			return pool.BorrowObject();
		}
	}
}
