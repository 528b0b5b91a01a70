/*
 * A pickup that grows from zero scale on Init and shrinks before being destroyed on Remove. When
 * the player touches it, it plays a sound, raises OnDestroy and is destroyed at once.
 */
using UnityEngine;
using System;

public class Item : MonoBehaviour
{   
    /// <summary>
    /// Starts with an empty handler, so it can be raised with no subscribers.
    /// </summary>
    public event Action OnDestroy = () => {};
    
    private const float SCALL_TIME = 0.2f;
    
    private Vector3 _initialScale;

    public void Init()
    {
        _initialScale = transform.localScale;
        transform.localScale = Vector3.zero;
        TweenScale.Begin(gameObject, SCALL_TIME, _initialScale);

        SEManager.Instance.PlaySE("SE_ItemAppearance", 0f, 1f);
    }

    public void Remove()
    {
        // The collider is disabled first, so the item cannot be picked up while it shrinks.
        GetComponent<Collider>().enabled = false;
        TweenScale.Begin(gameObject, SCALL_TIME, Vector3.zero);
        Destroy(gameObject, SCALL_TIME);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != LayerNo.PLAYER)
        {
            return;
        }
        
        SEManager.Instance.PlaySE("SE_PickItem", 0f, 1f);
        
        OnDestroy();

        Destroy(gameObject);
    }
}
