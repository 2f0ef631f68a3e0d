/*
 * When a collider tagged Player enters this box trigger, it passes the configured tutorial type to
 * TutorialManager.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TutorialTrigger : MonoBehaviour
{
    public TutorialType Type;
	public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TutorialManager.Instance.ApplyTutorial(Type);
        }
    }
}
