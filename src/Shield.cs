/*
 * Power-up pickup: when a Player-tagged collider enters its trigger, it is recycled and
 * PlayerController.TouchShield is called.
 */
using UnityEngine;

public class Shield : Item
{
   
    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        MonoBehaviourSingleton<PlayerController>.Instance.TouchShield();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TouchedPlayer();
        }
    }
   
}
