/*
 * Base class for pooled pickups. Awake caches the player and the item settings and records whether
 * a BoxCollider is present. Items without one are polled each Update with a box-shaped distance
 * test; items with one rely on their own trigger handling. Visibility toggles enabled, so
 * off-screen items are neither updated nor collected by polling. Collecting sets HasBeenCollected
 * and returns the item to the pool, and OnSpawned clears the flag for reuse.
 */
using UnityEngine;

public abstract class Item : SelfTransformMonoBehaviour {
     
    protected bool HasBeenCollected;
    protected bool HasCollider;
     
    // Cached Variable	
     
    protected PlayerController _player;
    protected ItemSetting _itemSetting;

 
    public void OnBecameVisible()
    {
        enabled = true;
    }
     
    public void OnBecameInvisible()
    {
        enabled = false;
    }

	void Awake()
    {
        _player = MonoBehaviourSingleton<PlayerController>.Instance;
	    _itemSetting = MonoBehaviourSingleton<ItemSetting>.Instance;
        HasCollider = GetComponent<BoxCollider>()!=null;
    }
     
	public void Update () {
        if(!HasCollider)
		    CheckTouchedPlayer();
	}

    public virtual void CheckTouchedPlayer()
    {
        if (!enabled || GameController.Instance.IsGamePaused) return;

        if (_player.IsPlayerDead) return;

        if (!HasBeenCollected)
        {
            if (IsCloseToPlayer())
                TouchedPlayer();
        }
    }

    /// <summary>
    /// 是否在碰撞范围内
    /// </summary>
    /// <returns></returns>
    public bool IsCloseToPlayer()
    {
        // Example with ItemCollisionRadius 1: the item counts as close within 1 unit sideways and
        // forward and within 2 units vertically of the player's mid-height point.
        Vector3 diff = (_player.SelfTransform.position + Vector3.up * _player.StandHeight / 2 - SelfTransform.position).GetAbs();
        return diff.z < _itemSetting.ItemCollisionRadius && diff.y < _itemSetting.ItemCollisionRadius * 2 && diff.x < _itemSetting.ItemCollisionRadius;
    }
     
    protected virtual void TouchedPlayer()
    {
		// Set before recycling so that later CheckTouchedPlayer calls skip this item.
		HasBeenCollected = true;
        MonoBehaviourSingleton<PoolManagerHandler>.Instance.RecycleItem(SelfTransform);
    }
     
    public virtual void Reset()
    {
        HasBeenCollected = false;
    }
     
    public void OnSpawned()
    {
        Reset();
    }


}
