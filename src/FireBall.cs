/*
 * A pooled projectile that moves along its local back axis at Speed units per second on each
 * unpaused frame. It returns itself to the damage pool when its Damage component raises OnAttack,
 * or once it has lived more than 10 seconds. OnSpawned resets the lifetime timer, so a reused
 * instance starts fresh.
 */
using UnityEngine;

/// <summary>
/// 火球攻擊控制類別
/// </summary>
[RequireComponent(typeof(Damage))]
public class FireBall : SelfTransformMonoBehaviour, ISpawner
{
    public float Speed = 1;

    public Damage BaseDamage;

    private bool _isDestroy;
    /// <summary>
    /// The lifetime limit is static, so all fireballs share the same 10 seconds.
    /// </summary>
    private static float LAST_TIME = 10f;

    private float _lastTime;

    private Vector3 _directVector3;

    void Start()
    {
        base.Start();

        BaseDamage = GetComponent<Damage>();

        if (BaseDamage)
            BaseDamage.OnAttack += Recycle;

        // The velocity is computed once in Start, so changing Speed afterwards does not affect
        // movement.
        _directVector3 = Vector3.back * Speed;
    }

    void Update()
    {
        if (!_isDestroy && !MonoBehaviourSingleton<GameController>.Instance.IsGamePaused)
        {
            this.Move();
        }
    }

    private void Move()
    {        
        // Translate defaults to local space, so the ball travels along its own back direction.
        SelfTransform.Translate(_directVector3 * Time.deltaTime);

        _lastTime += Time.deltaTime;

        // For example, at 60 fps the timer passes 10 after about 601 frames, and the ball is then
        // recycled.
        if (_lastTime > LAST_TIME)
        {
            this.Recycle();
        }
    }

    public void OnSpawned()
    {
        this.Init();        
    }

    private void Init()
    {
        _isDestroy = false;
        _lastTime = 0;
    }

    public void OnDespawned()
    {

    }

    private void Recycle()
    {
        Debug.Log("Recycle FireBall");
        MonoBehaviourSingleton<PoolManagerHandler>.Instance.RecycleDamage(SelfTransform);
    }
}
