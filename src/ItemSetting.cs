/*
 * Singleton holding inspector-tuned values for magnet pull, item collision, coin spacing and the
 * treasure box distance range. On every game start it registers a distance condition named "Box"
 * with ConditionManager, using BoxDisRange after shrinking its upper bound by the player's box
 * bonus.
 */
using UnityEngine;

public class ItemSetting:MonoBehaviourSingleton<ItemSetting>
{
    [Header("磁铁效果半径")]
    public float MagnetRangeRadius = 50f;

    [Header("磁铁引力")]
    public float MagnetStrength = 50f;

    [Header("被吸引物体最大速度")]
    public float MagnetCoinVelocityMax = 50f;

    [Header("Item碰撞半径")]
    public float ItemCollisionRadius = 1.0f;

    [Header("金币间隔")]
    public float CoinSpace = 1.75f;

    [Header("宝箱刷新范围")]
    public Vector2 BoxDisRange = new Vector2(500, 1000);

    public void Start()
    {
        GameController.Instance.OnGameStartEvent += InitBox;
    }

    private void InitBox()
    {
        if (SingletonObject<PlayerDataManager>.Instance._boxGetAddition > Mathf.Epsilon)
        {
            // For example, a range of (500, 1000) with a bonus of 0.2 becomes (500, 800); a bonus
            // at or below Mathf.Epsilon leaves the range unchanged.
            BoxDisRange.y = BoxDisRange.y * (1 - SingletonObject<PlayerDataManager>.Instance._boxGetAddition);
        }
        ConditionManager.Instance.AddCondition(new Condition("Box", false, ConditionType.DistanceCondition,
            BoxDisRange, null));
    }

    public void OnDestroy()
    {
        // Pairs with the subscription in Start, so GameController keeps no handler pointing at a
        // destroyed object.
        GameController.Instance.OnGameStartEvent -= InitBox;
    }
}
