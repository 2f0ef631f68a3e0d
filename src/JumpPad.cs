/*
 * Pickup that requires a trigger collider. Its empty Update replaces the base polling, and a
 * Player entering calls PlayerController.TouchJumpPad before the pad is recycled.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class JumpPad : Item
{

    public void Update()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            MonoBehaviourSingleton<PlayerController>.Instance.TouchJumpPad();
            TouchedPlayer();
        }
    }
}
