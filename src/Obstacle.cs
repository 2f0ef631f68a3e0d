/*
 * Pooled obstacle that returns to its world's pool either by breaking after an optional delay or
 * by being knocked away. OnSpawned reads the world type from the parent Producer's piece and
 * clears the flags. Recycle is guarded, so the break and fly-away paths never return it twice. A
 * knocked-away obstacle moves forward and upward while spinning for a short time, then recycles
 * and plays an explosion effect.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : SelfTransformMonoBehaviour, ISpawner
{
    #region Filed
    private WorldType _worldType;

    private bool _isCrashFly;
    private float FlyAwaySpeed = 100;
    private Vector3 _flyDir = Vector3.zero;
    [Header("撞飞后多久消失")] 
    private float FlyAwayTime = 0.3f;
    /// <summary>
    /// 撞飞后飞行计时器
    /// </summary>
    private float _flyAwayTimer;
    /// <summary>
    /// Set by Recycle and cleared by OnSpawned.
    /// </summary>
    private bool _hasBeenRecycled;
    #endregion

    public void Recycle()
    {
        if (!_hasBeenRecycled)
        {
            _hasBeenRecycled = true;
            MonoBehaviourSingleton<PoolManagerHandler>.Instance.RecycleObstacle(SelfTransform, _worldType);
        }
    }
     

    public void OnSpawned()
    {
        _worldType = GetComponentInParent<Producer>().LordPiece.MWorldType;
        _isCrashFly = false; 
        _hasBeenRecycled = false;
    }
     
    public void OnDespawned()
    {

    }

    public void Broken(float time = 0)
    {
        Invoke("DoBroken", time);
    }

    public void DoBroken()
    {
        Recycle();
        MonoBehaviourSingleton<ParticleManager>.Instance.PlayObstacleBroken(SelfTransform.position);
    }

    public void CrashFly()
    {
        _isCrashFly = true;
        _flyAwayTimer = FlyAwayTime;
        // Direction from the player to the obstacle.
        _flyDir = SelfTransform.position - MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition();
        _flyDir.Normalize();
        // The clamping keeps the flight mostly forward: (0.5, 0, 0.86) becomes (0.1, 0.1, 1), so
        // the obstacle always moves along +z and slightly upward.
        _flyDir.x = Mathf.Clamp(_flyDir.x, -0.1f, 0.1f);
        _flyDir.y = Mathf.Clamp(_flyDir.y, 0.1f, 1);
        _flyDir.z = 1;
        StartCoroutine(FlyAway());
    }

    IEnumerator FlyAway()
    {
        while (_isCrashFly)
        {
            if (_flyAwayTimer > 0)
            {
                // At FlyAwaySpeed 100 for FlyAwayTime 0.3 seconds, the obstacle travels about 30
                // units.
                Vector3 newPosition = SelfTransform.position + _flyDir * FlyAwaySpeed * Time.deltaTime;
                SelfTransform.position = newPosition;

                SelfTransform.Rotate(_flyDir.normalized, Time.deltaTime * 500);
                _flyAwayTimer -= Time.deltaTime;
                // After this the loop keeps yielding without moving until OnSpawned clears
                // _isCrashFly.
                if (_flyAwayTimer <= 0)
                {
                    Recycle();
                    MonoBehaviourSingleton<ParticleManager>.Instance.PlayExplodeParticle(SelfTransform.position);   
                }
            }
            yield return null;
        }
    }
   
}
