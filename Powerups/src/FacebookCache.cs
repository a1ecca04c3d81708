/*
 * Two-level store for Facebook JSON nodes, keyed by their runtime type: an in-memory dictionary in
 * front of a JsonStorage named "FacebookCache". Writes go to both levels, and reads fall back to
 * storage when memory has no entry.
 */
using System;
using System.Collections.Generic;

public class FacebookCache
{
	private JsonStorage store;
	/// <summary>
	/// Holds at most one node per concrete type; a later SetNode of the same type replaces the
	/// earlier one.
	/// </summary>
	private Dictionary<Type, JSONNode> cachedNodes = new Dictionary<Type, JSONNode>();  

	public FacebookCache()
	{
		this.store = new JsonStorage("FacebookCache");
	}


	public bool HasNode<T>() where T : JSONNode
	{
		// True if either memory or storage has the type, even when only storage does.
		return cachedNodes.ContainsKey(typeof(T)) || store.Has<T>();
	}

	public void SetNode(JSONNode node)
	{
		cachedNodes[node.GetType()] = node;

		store.Store(node);
	}

	public T GetNode<T>() where T : JSONNode, new()
	{
		JSONNode node;
		bool foundNode = cachedNodes.TryGetValue(typeof(T), out node);
		
		if (foundNode == false)
		{
			// A node found only in storage is returned but not added to cachedNodes.
			node = store.Retrieve<T>();
		}
		
		// If neither level has a node, this gives null.
		return node as T;
	}

	public void ClearNode<T>() where T : JSONNode
	{
		store.Clear<T>();
		cachedNodes.Remove(typeof(T));
	}

	public bool HasLogin()
	{
		return HasNode<FacebookLoginNode>();
	}

	public void SetLogin(FacebookLoginNode login)
	{
		this.SetNode(login);
	}

	public FacebookLoginNode GetLogin()
	{
		return GetNode<FacebookLoginNode>();
	}

	public bool HasUser()
	{
		return HasNode<FacebookUserNode>();
	}

	public void SetUser(FacebookUserNode user)
	{
		this.SetNode(user);
	}

	public FacebookUserNode GetUser()
	{
		return GetNode<FacebookUserNode>();
	}

	public bool HasPermissions()
	{
		return HasNode<FacebookPermissionsNode>();
	}

	public void SetPermissions(FacebookPermissionsNode permissions)
	{
		this.SetNode(permissions);
	}

	public FacebookPermissionsNode GetPermissions()
	{
		return GetNode<FacebookPermissionsNode>();
	}

	/// <summary>
	/// Clears the three known types from storage, then drops every in-memory entry, including any
	/// of other types.
	/// </summary>
	public void ClearAll()
	{

		ClearLogin();
		ClearUser();
		ClearPermissions();

		this.cachedNodes.Clear();
	}

	public void ClearLogin()
	{
		ClearNode<FacebookLoginNode>();
	}

	public void ClearUser()
	{
		ClearNode<FacebookUserNode>();
	}

	public void ClearPermissions()
	{
		ClearNode<FacebookPermissionsNode>();
	}
}
