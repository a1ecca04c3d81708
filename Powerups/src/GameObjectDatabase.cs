/*
 * Caches prefabs loaded by Resources path in a shared instance created on first use. GetGameObject
 * looks in the dictionary first. On a miss it calls Resources.Load and caches only non-null
 * results, so a path that fails to load is tried again on every call. The Instantiate overloads
 * clone the cached prefab, one of them under a parent, and return null when the path does not
 * load. UnloadGameObject drops one cache entry. UnloadAll clears the whole cache and asks
 * Resources to release unreferenced assets.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
    
    
/// <summary>
/// Database that allows for easy access to prefabs
/// </summary>
public class GameObjectDatabase
{
    // ----------------------------------
    //      V A R I A B L E S
    // ----------------------------------

    private Dictionary<String, GameObject> cachedGameObjects;
    private static GameObjectDatabase _instance = null;

    // ----------------------------------
    //      M E T H O D S
    // ----------------------------------

    public GameObjectDatabase()
    {
        cachedGameObjects = new Dictionary<String, GameObject>();
    }      

    public static GameObjectDatabase instance {
        get {
            // The instance is created lazily on first access, and the static field then holds it.
            if (_instance == null) {
                _instance = new GameObjectDatabase();
            }
            return _instance;
        }
    }

    public GameObject InstantiateGameObject(string name)
    {
        GameObject prefab = GetGameObject(name);
        if (prefab != null)
        {
            return (GameObject)GameObject.Instantiate(prefab);
        }
        return null;
    }

    /// <summary>
    /// Instantiates a GameObject, and immediately attaches it to a parent.
    /// </summary>
    /// <returns> Instantiated GameObject </returns>
    public GameObject InstantiateGameObject(string name, Transform parent) {
        GameObject prefab = GetGameObject(name);
        if (prefab != null) {
            return Utils.GameObjectUtils.InstantiateGameObject(prefab, parent);
        }
        return null;
    }

    public bool IsGameObjectCached(string name)
    {
        return cachedGameObjects.ContainsKey(name);
    }

    public GameObject GetGameObject(string name)
    {
        GameObject returnGameObject = null;
        if (cachedGameObjects.TryGetValue(name, out returnGameObject) == false )
        {
            // The as cast yields null for an asset that is not a GameObject, and that case is
            // treated like a missing path.
            returnGameObject = Resources.Load(name) as GameObject;
            if (returnGameObject != null)
            {
                cachedGameObjects.Add(name, returnGameObject);
            }
        }
        return returnGameObject;
    }

    public void UnloadGameObject(string name)
    {
        GameObject cachedGO = null;
        if (cachedGameObjects.TryGetValue(name, out cachedGO))
        {
            cachedGameObjects.Remove(name);
        }
    }

    public void UnloadAll()
    {
        cachedGameObjects.Clear();
        // The cache is cleared first so that its own references no longer keep the prefabs loaded.
        Resources.UnloadUnusedAssets();
    }
}
