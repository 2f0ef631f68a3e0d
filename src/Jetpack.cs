/*
 * Power-up pickup: when a Player-tagged collider enters its trigger, it is recycled and
 * PlayerController.TouchJetpack is called.
 */
using UnityEngine;

public class Jetpack : Item
{
   

    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        MonoBehaviourSingleton<PlayerController>.Instance.TouchJetpack();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TouchedPlayer();
        }
    }

}
