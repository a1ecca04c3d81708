/*
 * Checks general helpers: GameObjectDatabase caching and instancing, GameObjectPool limits and
 * GameObjectPoolGroup keys. It also checks FiniteStateMachine call order,
 * FunctionalUtils.InvokeNextFrame and DirectionalPoint3's forward vector. Counter and LoggingState
 * record calls into string lists, so tests can assert what ran and in which order.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Xunit;

public class UtilityTests
{
	/// <summary>
	/// Records each call. CallWith joins its arguments, so 1 and "x" are logged as "1x".
	/// </summary>
	public class Counter : MonoBehaviour
	{
		public List<string> calls = new List<string>();

		public void Call()
		{
			calls.Add("call");
		}

		public void CallWith(int first, string second)
		{
			calls.Add(first + second);
		}
	}

	/// <summary>
	/// Logs each callback with the state's name into a list the states share, so one list shows the
	/// order across states.
	/// </summary>
	public class LoggingState : FiniteStateMachineState
	{
		public string name;
		public List<string> log;

		public override void OnEnterState() { log.Add("enter " + name); }
		public override void OnExitState() { log.Add("exit " + name); }
		public override void Update() { log.Add("update " + name); }
		public override void LateUpdate() { log.Add("late " + name); }
	}

	public UtilityTests()
	{
		TestGame.Reset();
	}

	[Fact]
	public void DatabaseCachesPrefabsAndHandsOutCopies()
	{
		GameObject parent = new GameObject("parent");
		GameObject prefab = GameObjectDatabase.instance.GetGameObject("PickupPrefabs/fish_magnet");
		// A second lookup of the same path returns the cached prefab itself.
		Assert.Same(prefab, GameObjectDatabase.instance.GetGameObject("PickupPrefabs/fish_magnet"));

		GameObject copy = GameObjectDatabase.instance.InstantiateGameObject("PickupPrefabs/fish_magnet", parent.transform);
		Assert.NotSame(prefab, copy);
		Assert.Same(parent.transform, copy.transform.parent);
		Assert.NotNull(copy.GetComponent<FishMagnetEffect>());
		// A missing path gives null and is not cached.
		Assert.Null(GameObjectDatabase.instance.InstantiateGameObject("PickupPrefabs/missing"));
		Assert.False(GameObjectDatabase.instance.IsGameObjectCached("PickupPrefabs/missing"));
	}

	[Fact]
	public void PoolReusesReturnedObjectsUpToItsLimit()
	{
		GameObjectPool pool = new GameObjectPool(new GameObject("coin"), null);
		// With a limit of one, returning two objects keeps the first and destroys the second on
		// the next frame.
		pool.maxPoolObjects = 1;
		GameObject first = pool.BorrowGameObject();
		GameObject second = pool.BorrowGameObject();
		Assert.NotSame(first, second);
		Assert.Same(pool, first.GetComponent<GameObjectPoolElement>().gameObjectPool);

		pool.ReturnGameObject(first);
		pool.ReturnGameObject(second);
		Assert.False(first.activeSelf);
		// Returned objects are deactivated and moved under a holder named "[Pool] " plus the
		// prefab name.
		Assert.Equal("[Pool] coin", first.transform.parent.name);
		TestGame.RunFrames(1);
		Assert.True(second == null);
		Assert.Same(first, pool.BorrowGameObject());
		Assert.True(first.activeSelf);

		// Destroying the pool also destroys the object it still holds.
		pool.Destroy();
		TestGame.RunFrames(1);
		Assert.True(first == null);
	}

	[Fact]
	public void PoolGroupKeepsAPoolForEachKey()
	{
		// The first argument becomes maxPoolObjects for each pool the group creates. Pools are
		// keyed separately by path and by prefab object.
		GameObjectPoolGroup group = new GameObjectPoolGroup(5, null);
		GameObject byName = group.BorrowGameObject("PickupPrefabs/fish_magnet");
		GameObject byPrefab = group.BorrowGameObject(new GameObject("coin"));
		// The borrowed object reaches its own pool through GameObjectPoolElement, which is how it
		// is returned.
		byName.GetComponent<GameObjectPoolElement>().gameObjectPool.ReturnGameObject(byName);

		Assert.Same(byName, group.BorrowGameObject("PickupPrefabs/fish_magnet"));
		Assert.NotSame(byName.GetComponent<GameObjectPoolElement>().gameObjectPool, byPrefab.GetComponent<GameObjectPoolElement>().gameObjectPool);
		Assert.Equal(5, byPrefab.GetComponent<GameObjectPoolElement>().gameObjectPool.maxPoolObjects);
	}

	[Fact]
	public void StateMachineExitsTheOldStateBeforeEnteringTheNew()
	{
		List<string> log = new List<string>();
		LoggingState a = new LoggingState { name = "a", log = log };
		FiniteStateMachine machine = new FiniteStateMachine();
		// Update with no state does nothing, and setting the current state again neither exits nor
		// re-enters it.
		machine.Update();
		machine.SetState(a);
		machine.SetState(a);
		machine.Update();
		machine.SetState(new LoggingState { name = "b", log = log });
		machine.LateUpdate();

		Assert.Equal(new List<string> { "enter a", "update a", "exit a", "enter b", "late b" }, log);
	}

	[Fact]
	public void InvokeNextFrameCallsOnTheNextFrameOnlyWhileActive()
	{
		Counter counter = new GameObject("counter").AddComponent<Counter>();
		FunctionalUtils.InvokeNextFrame(counter.Call);
		FunctionalUtils.InvokeNextFrame<int, string>(counter.CallWith, 1, "x");
		Assert.Empty(counter.calls);
		TestGame.RunFrames(1);
		Assert.Equal(new List<string> { "call", "1x" }, counter.calls);

		// Deactivating the target before the next frame cancels the pending call, so the count
		// stays at two.
		FunctionalUtils.InvokeNextFrame(counter.Call);
		counter.gameObject.SetActive(false);
		TestGame.RunFrames(2);
		Assert.Equal(2, counter.calls.Count);
	}

	[Fact]
	public void DirectionalPointFacesItsRotatedForward()
	{
		// DirectionalPoint3.zero faces +z. Looking along +x turns forward to +x, compared to five
		// decimal places.
		Assert.Equal(1f, DirectionalPoint3.zero.forward.z);
		Vector3 forward = new DirectionalPoint3(Vector3.zero, Quaternion.LookRotation(new Vector3(1f, 0f, 0f))).forward;
		Assert.Equal(1f, forward.x, 5);
		Assert.Equal(0f, forward.z, 5);
	}
}
