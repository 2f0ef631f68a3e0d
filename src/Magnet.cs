/*
 * Power-up pickup: when a Player-tagged collider enters its trigger, it is recycled and
 * PlayerController.TouchMagnet is called.
 */
using UnityEngine;

public class Magnet : Item
{
    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        MonoBehaviourSingleton<PlayerController>.Instance.TouchMagnet();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TouchedPlayer();
        }
    }
}
