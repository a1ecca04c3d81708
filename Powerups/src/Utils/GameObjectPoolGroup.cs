/*
 * Keeps one GameObjectPool for each key, where a key is either a Resources path string or a source
 * GameObject. BorrowGameObject passes the key to the base group. CreateObjectPool builds the pool
 * for a given key and gives it the group's object cap and parent.
 */
using System;
using UnityEngine;

namespace Utils {
    /// <summary>
    /// Universal object pool is defined int/string.
    /// An object pool leads directly to a GameObjectPool based on index/string
    /// </summary>
    public class GameObjectPoolGroup : ObjectPoolGroup<System.Object, GameObjectPool, GameObject> {

        private int maxPoolObjects;
        private Transform attachToParent;

        public GameObjectPoolGroup(int maxPoolObjects, Transform attachToParent) {
            this.maxPoolObjects = maxPoolObjects;
            this.attachToParent = attachToParent;
        }

        public GameObject BorrowGameObject(string name) {
            return BorrowObject(name);
        }

        public GameObject BorrowGameObject(GameObject srcGameObject) {
            return BorrowObject(srcGameObject);
        }

        protected override GameObjectPool CreateObjectPool(System.Object key) {
            GameObjectPool pool = null;

            // Keys of any other type get no pool, and null is returned for them.
            if (key is String) {
                pool = new GameObjectPool(key as String, attachToParent);
            } else if (key is GameObject) {
                pool = new GameObjectPool(key as GameObject, attachToParent);
            }

            if (pool != null) {
                // Every pool this group creates shares the same cap and the same attach parent.
                pool.maxPoolObjects = maxPoolObjects;
            }
            return pool;
        }
    }
}
