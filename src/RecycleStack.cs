/*
 * Keeps a pool of GameObjects. RetrieveOrCreate pops a parked object or instantiates the prefab,
 * and tracks the result as live. Recycle and RecycleAllInstances deactivate live objects and push
 * them back for reuse. Empty destroys every parked object, while Clear only forgets them.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecycleStack
{
    private Stack<GameObject> Pool = new Stack<GameObject>();
    private List<GameObject> Instances = new List<GameObject>();


    public void Recycle(GameObject gameObj)
    {
        gameObj.SetActive(false);
        Pool.Push(gameObj);
        Instances.Remove(gameObj);
    }

    public void RecycleAllInstances()
    {
        foreach (var instance in Instances)
        {
            instance.SetActive(false);
            Pool.Push(instance);
        }
        Instances.Clear();
    }

    public GameObject RetrieveOrCreate(GameObject prefab, bool setActive = true)
    {
        if (Pool.Count > 0)
        {
            var gameObj = Pool.Pop();
            Instances.Add(gameObj);
            if (setActive == true)
            {
                gameObj.SetActive(true);
            }
            return gameObj;
        }
        else
        {
            // A fresh instance keeps the prefab's own active state, because setActive only applies
            // to objects taken from the pool.
            var gameObj = GameObject.Instantiate(prefab);
            Instances.Add(gameObj);
            return gameObj;
        }
    }

    public void Empty()
    {
        while (Pool.Count > 0)
        {
            GameObject.Destroy(Pool.Pop());
        }
    }

    public void Clear()
    {
        Pool.Clear();
    }
}
