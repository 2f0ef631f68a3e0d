/*
 * Letter pickup: when a Player-tagged collider enters its trigger, it is recycled and its
 * GameObject name is passed to PlayerController.CollectWord.
 */
using UnityEngine;

public class Words : Item
{

    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        MonoBehaviourSingleton<PlayerController>.Instance.CollectWord(gameObject.name);//单词组合成功
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TouchedPlayer();
        }
    }


}
