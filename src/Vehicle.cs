/*
 * Obstacle that can drive toward the player and can carry a line of coins. When CanMove is set, a
 * coroutine waits until the player is within the square root of StartMoveDisSquare. It then moves
 * the vehicle along its local back axis at MoveSpeed scaled by the player's acceleration,
 * refreshing that speed every 30th frame. Spawning starts movement and coins; despawning stops the
 * coroutine and returns child coins to the pool.
 */
using UnityEngine;

using System.Collections;

public class Vehicle : Obstacle
{
    #region Filed
    public bool CanMove;
    public float MoveSpeed = 10;
    /// <summary>
    /// 当小于这个距离时开始移动
    /// </summary>
    public float StartMoveDisSquare = 100;
    private Vector3 _moveSpeed;
    private bool _isCloseToPlayer;
    [Header("有跟随金币")]
    public bool HasCoins;
    [ConditionalHide("HasCoins", true)]
    public SpawnerData CoinLineData;
    #endregion

    /// <summary>
    /// 从池子中获取出来的时候进行重置（所有属性）
    /// </summary>
    public void ResetVehicle(bool canMove, float moveSpeed, float dis)
    {
        // Stops any earlier Move coroutine so that two do not run at once.
        StopAllCoroutines();
        SetUp(canMove,  moveSpeed, dis);
        TryMove();
    }

    public void SetUp(bool canMove,float moveSpeed,float dis)
    {
        CanMove = canMove;
        MoveSpeed = moveSpeed;
        StartMoveDisSquare = dis;
    }

    private bool _isActive = true;
    IEnumerator Move()
    {
        while (_isActive)
        {
            // Movement is suspended while the game is paused or the player is not alive.
            if (!GameController.Instance.IsGamePaused && PlayerController.Instance.IsAlive())
            {
                if (_isCloseToPlayer || (SelfTransform.position - PlayerController.Instance.GetPlayerPosition()).sqrMagnitude < StartMoveDisSquare)
                {
                    // Latches, so the vehicle keeps moving even after the player passes it.
                    _isCloseToPlayer = true;
                    if (Time.frameCount % 30 == 0 )
                    {
                        // Example: MoveSpeed 10 and PlayerAccelerate 1.5 give 15 units per second
                        // backward.
                        _moveSpeed = Vector3.back * MoveSpeed * PlayerController.Instance.PlayerAccelerate;
                    }
                    // Translate defaults to local space, so the vehicle moves along its own back
                    // axis.
                    SelfTransform.Translate(_moveSpeed * Time.deltaTime);
                }
            }
            yield return null;
        }
    }

    public void OnSpawned()
    {
        base.OnSpawned();
        _isActive = true;
        TryMove();
        if(HasCoins)
            GenerateCoins();
    }

    public void TryMove()
    {
        if (CanMove)
        {
            // Resets the latch so that a reused vehicle waits for the player again.
            _isCloseToPlayer = false;
            _moveSpeed = Vector3.back * MoveSpeed * PlayerController.Instance.PlayerAccelerate;
            StartCoroutine(Move());
        }
    }

    public void OnDespawned()
    {
        if(CanMove)
            StopAllCoroutines();
        if(HasCoins)
            RecycleCoins();
    }

    private void RecycleCoins()
    {
        Coin[] coins = GetComponentsInChildren<Coin>();
        if (coins != null && coins.Length > 0)
        {
            for (int i = 0; i < coins.Length; i++)
            {
                // Child coins go back through the power-up pool.
                MonoBehaviourSingleton<PoolManagerHandler>.Instance.RecyclePowerUp(coins[i].SelfTransform );
            }
        }
    }

    private void GenerateCoins()
    {
        // Hands the coin-lines pool and this transform to CoinLineData.TrySpawn.
        CoinLineData.TrySpawn(MonoBehaviourSingleton<PoolManagerHandler>.Instance.GetCoinLinesPool(), SelfTransform);
    }
}
