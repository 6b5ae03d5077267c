/*
 * Base component for pooled objects: it stores the given data, then runs the overridable setup
 * hook.
 */
using UnityEngine;

public class SimplePool_element<T> : MonoBehaviour{

    public T Data { get; protected set; }

    public SimplePool<T> pool_parent;

    public void Instantiate(T data) {
        Data = data;
        Instantiate();
    }

    public virtual void Instantiate(){  }

    public virtual void Destroy(){
        // Needs pool_parent assigned first.
        pool_parent.Destroy(this);
    }

}
