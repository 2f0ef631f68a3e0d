/*
 * Power-up pickup: when a Player-tagged collider enters its trigger, it is recycled and
 * PlayerController.TouchGiant is called.
 */
using UnityEngine;

public class GiantPotion : Item
{

    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        MonoBehaviourSingleton<PlayerController>.Instance.TouchGiant();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TouchedPlayer();
        }
    }
}
