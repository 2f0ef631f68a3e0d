/*
 * Item that, after the base recycles it, reports a collected box to PlayerDataManager.
 */
using UnityEngine;

public class Box : Item
{

    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        SingletonObject<PlayerDataManager>.Instance.CollectBox();
    }
}
