using UnityEngine;

/// <summary>
/// Game Object pool takes pre-allocated, deactivated gameobjects to be brorie from memeory
/// If a pooled object isnt availabe to borrow it was force allocate one
/// </summary>
public class GameObjectPool : Utils.ObjectPool<GameObject>
{
    // ----------------------------------
    //     V A R I A B L E S
    // ----------------------------------
    public float lastBorrowTime = 0f;

    /// <summary>
    /// Each constructor sets exactly one source, and CreateNewObject picks the source by which one
    /// is set.
    /// </summary>
    private string gameObjectName = null;
    private GameObject srcGameObject = null;
    private Transform poolParent = null;

    // ----------------------------------
    //      M E T H O D S
    // ---------------------------------- 
    public GameObjectPool(string gameObjectName, Transform attachToParent) {
        this.gameObjectName = gameObjectName;
        CreatePoolParent(gameObjectName, attachToParent);
    }

    public GameObjectPool(GameObject srcGameObject, Transform attachToParent) {
        this.srcGameObject = srcGameObject;
        CreatePoolParent(srcGameObject.name, attachToParent);
    }

    public GameObject BorrowGameObject() {
        // Scaled game time in seconds, from Time.time.
        lastBorrowTime = Time.time;
        return BorrowObject();
    }

    private void CreatePoolParent(string poolParentName, Transform attachToParent) {
        // For example, "[Pool] Enemy". With no parent it sits at the scene root.
        poolParentName = "[Pool] " + poolParentName;
        poolParent = new GameObject(poolParentName).transform;

        // poolParent is an empty gameObject that act as parent of gameobjects in current object pool
        if (attachToParent != null) {
            Utils.GameObjectUtils.AttachGameObjectToParent(poolParent, attachToParent, true);
        }
    }

    /// <summary>
    /// Accepts a gameObject that was previously HANDLED OVER by Borrow mechanism
    /// </summary>
    public void ReturnGameObject(GameObject gameObject) {
        // add returned go into pool object
        Utils.GameObjectUtils.AttachGameObjectToParent(gameObject.transform, poolParent, true);

        // call the general returned method
        ReturnObject(gameObject);
    }

    protected override GameObject CreateNewObject()
    {
        GameObject copy = null;

        // Read out game object copy type
        if (gameObjectName != null) {
            copy = GameObjectDatabase.instance.InstantiateGameObject(gameObjectName, poolParent);
        } else if (srcGameObject != null) {
            copy = Utils.GameObjectUtils.InstantiateGameObject(srcGameObject, poolParent);
        }

        // Attach a GameObjectPoolElement Type component to the object deactivate it is about to return
        GameObjectPoolElement poolElement = copy.AddComponent<GameObjectPoolElement>();
        poolElement.gameObjectPool = this;

        return copy;
    }
    
    protected override void DeactivateObject(GameObject objectToReset)
    {
        objectToReset.SetActive(false);
    }

    protected override void ActivateObject(GameObject objectToReset)
    {
        objectToReset.SetActive(true);
    }

    protected override void DestroyObject(GameObject objectToDestroy)
    {
        GameObject.Destroy(objectToDestroy);
    }

    /// <summary>
    /// Destroy the object pool and all objects belonging to the pool
    /// </summary>
    public override void Destroy() {
        // Destroying the parent destroys the objects waiting under it. Borrowed objects that are
        // parented elsewhere survive.
        if (poolParent != null) {
            GameObject.Destroy(poolParent.gameObject);
        }
    }
}


public class GameObjectPoolElement : MonoBehaviour
{
    /// <summary>
    /// Set by the pool when it creates the object.
    /// </summary>
    public GameObjectPool gameObjectPool;
}
