/*
 * Turns player input on when a collider tagged "Player" enters this object's trigger box.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class StartGameTrigger : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            MonoBehaviourSingleton<InputManager>.Instance.EnableInput = true;
        }
    }
}
