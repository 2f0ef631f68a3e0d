using UnityEngine;

/// <summary>
/// The super shield pickup: the player sprints through everything for a while.
/// </summary>
public class SuperShield : Item
{
    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        MonoBehaviourSingleton<PlayerController>.Instance.TouchSuperSheild();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TouchedPlayer();
        }
    }
}
