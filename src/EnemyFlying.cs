/*
 * Moves a flying enemy vertically toward the player while it waits to attack. Height is tracked
 * only when the player is close enough along z and inside a height band around the enemy. The
 * target height is kept within a band above the height recorded at reset, so OnReset must run
 * after the enemy is placed.
 */
using UnityEngine;

/// <summary>
/// Follow player but with a certain distance
/// </summary>
public class EnemyFlying : EnemyNormal {

    #region private

    public float? MaxFlyingHeight;

    private float _initialY;
    #endregion

    #region implemented abstract members of EnemyNormal		
    /// <summary>
    /// Only WaitForAttack is handled, and the base state handling is not called from here.
    /// </summary>
    public override void EnemyUpdate ()
    {
        switch (CurrentState)
        {
            case EnemyState.WaitForAttack:
                Vector3 transformPosition = SelfTransform.position;

                // Without MaxFlyingHeight, the band is 24 units above and below the current
                // height.
                float currentMaxFlyingHeight = MaxFlyingHeight != null ? MaxFlyingHeight.Value : (transformPosition.y + 24f);
                float currentMinFlyingHeight = transformPosition.y - 24;

                Vector3 playerPosition = (MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.position);
                //Check In Z
                if (playerPosition.z > SelfTransform.position.z - 40)
                {
                    if (this.InRange(currentMinFlyingHeight, currentMaxFlyingHeight, playerPosition.y))
                    {
                        // It drops faster than it climbs: at rate 5 when the player is at or below
                        // the enemy, and 2 otherwise.
                        float factor = MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.position.y <= transformPosition.y ? 5f : 2f ;

                        // Example: initial y 0, enemy at 10, player at 30 gives a band of -14 to
                        // 34; the target clamps to 24 and the enemy eases toward 24.
                        playerPosition.y = Mathf.Clamp(playerPosition.y, _initialY, _initialY + 24f);
                        playerPosition.y = Mathf.Min(playerPosition.y, currentMaxFlyingHeight);

                        transformPosition.y = Mathf.Lerp(transformPosition.y, playerPosition.y,  Time.deltaTime * factor);

                        SelfTransform.position = transformPosition;
                    }
                }


            break;
            default:
            break;
        }
    }


    public override void OnReset ()
    {
        base.OnReset();
        // This height is the floor of the band that the clamp in EnemyUpdate uses.
        _initialY = SelfTransform.position.y;
    }




    /// <summary>
    /// Both ends are inclusive and may be given in either order, so InRange(5, 1, 3) is true.
    /// </summary>
    public bool InRange(float from, float to, float value)
    {
        return from > to ?
            to <= value && value <= from :
        from <= value && value <= to;
    }


    #endregion

}
