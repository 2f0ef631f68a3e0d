/*
 * When the player's collider enters this object's trigger, PlayerController's TouchAccelerator is
 * called; other tagged colliders are ignored.
 */
using DG.Tweening;
using UnityEngine;




[RequireComponent(typeof(BoxCollider))]
public class Accelerator : Item
{
    public void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            MonoBehaviourSingleton<PlayerController>.Instance.TouchAccelerator();
        }
    }

}
