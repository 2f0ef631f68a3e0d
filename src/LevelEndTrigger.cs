/*
 * Trigger that, when a Player-tagged collider enters, tells LevelManager the level end was
 * reached, which sets the LevelComplete state.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class LevelEndTrigger : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            LevelManager.Instance.TouchLevelEnd();
        }
    }
}
