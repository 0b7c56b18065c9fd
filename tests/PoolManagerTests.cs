/*
 * Tests PoolManager on a small scene built through PlayerLoop. Pools installs a scene builder that
 * makes two prefabs and a PoolManager buffering the given amount of the first prefab and one of
 * the second. It then loads scene 0 and returns the manager the builder captured. The tests take
 * objects out with GetObjectForType, hand them back with PoolObject and list them with
 * GetPoolForType.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PoolManagerTests
{
	static PoolManager Pools(int amount)
	{
		PlayerLoop.Reset();
		PoolManager pools = null;
		// The builder runs only inside LoadScene, so pools stays null until the LoadScene call
		// below.
		PlayerLoop.SceneBuilder = level =>
		{
			GameObject prefab = PlayerLoop.Prefab(new GameObject("zombiefast"));
			GameObject other = PlayerLoop.Prefab(new GameObject("sang1"));
			pools = new GameObject("PoolManager").AddComponent<PoolManager>();
			pools.objectPrefabs = new[] { prefab, other };
			pools.amountToBuffer = new[] { amount, 1 };
		};
		PlayerLoop.LoadScene(0);
		return pools;
	}

	[Fact]
	public void TypeRunsOutThenGivesNullUnlessNewOnesAreAllowed()
	{
		PoolManager pools = Pools(2);
		Assert.Same(pools, PoolManager.instance);
		GameObject a = pools.GetObjectForType("zombiefast", true);
		GameObject b = pools.GetObjectForType("zombiefast", true);
		Assert.True(a.active && b.active);
		Assert.NotSame(a, b);
		// With amount 2, a third call with true gets null. A call with false makes a new object
		// named after the type, though an unknown type still gives null.
		Assert.Null(pools.GetObjectForType("zombiefast", true));
		GameObject c = pools.GetObjectForType("zombiefast", false);
		Assert.Equal("zombiefast", c.name);
		Assert.Null(pools.GetObjectForType("nosuchtype", false));
	}

	[Fact]
	public void ObjectTakenBackIsHandedOutAgain()
	{
		PoolManager pools = Pools(1);
		GameObject a = pools.GetObjectForType("zombiefast", true);
		pools.PoolObject(a);
		Assert.False(a.active);
		Assert.Same(a, pools.GetObjectForType("zombiefast", true));
		Assert.True(a.active);
	}

	[Fact]
	public void PoolForTypeListsEveryObjectOfThatTypeInANewList()
	{
		PoolManager pools = Pools(3);
		GameObject out1 = pools.GetObjectForType("zombiefast", true);
		List<GameObject> list = pools.GetPoolForType("zombiefast");
		Assert.Equal(3, list.Count);
		Assert.Contains(out1, list);
		Assert.All(list, g => Assert.Equal("zombiefast", g.name));
		list.AddRange(pools.GetPoolForType("sang1"));
		// The returned list includes handed-out objects and is a copy: appending the sang1 objects
		// leaves the pool's own count at 3.
		Assert.Equal(3, pools.GetPoolForType("zombiefast").Count);
		Assert.Equal(4, list.Count);
	}
}
