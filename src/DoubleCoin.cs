/*
 * Power-up pickup: when a Player-tagged collider enters its trigger, it is recycled and
 * PlayerController.TouchDoubleCoin is called.
 */
using UnityEngine;

public class DoubleCoin : Item
{
    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        MonoBehaviourSingleton<PlayerController>.Instance.TouchDoubleCoin();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TouchedPlayer();
        }
    }
}
