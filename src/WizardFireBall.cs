/*
 * A projectile that moves each unpaused frame along its local back axis. It destroys itself when
 * it attacks, or after more than ten seconds of unpaused time.
 */
using UnityEngine;

public class WizardFireBall : Damage
{
    private static float LAST_TIME = 10;

    private float _lastTime = 0;


    private Vector3 _directVector3;
    private Transform _selfTransform;


    public float Speed = 1.0f;

    public void Start()
    {
        // The velocity is fixed here, so changing Speed after Start has no effect.
        _directVector3 = Vector3.back * Speed;

        _selfTransform = this.transform;
  
        this._lastTime = 0;

        OnAttack = () =>
        {
            this.Explode();
        };
    }


    private void Update()
    {
        if (MonoBehaviourSingleton<GameController>.Instance.IsGamePaused)
        {
            return;
        }

        // Translate moves in local space by default, so the ball flies along its own back axis.
        _selfTransform.Translate(_directVector3 * Time.deltaTime);

        // Time does not build up while paused, because Update returns early.
        _lastTime += Time.deltaTime;
        if (_lastTime > LAST_TIME)
        {
            this.Explode();
        }
    }


    private void Explode(bool hasEffect = false)
    {
        GameObject.Destroy(gameObject);
    }
}
