/*
 * Turns this component and its collider on only while a camera renders the object. Unity sends
 * these visibility callbacks only when the object has a Renderer.
 */
using UnityEngine;

/// <summary>
/// Wrapper for BoxCollider
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class IBoxCollider : MonoBehaviour
{
	
    private Collider _collider;

    void Awake()
    {
        _collider = this.GetComponent<Collider>();
    }

    void OnBecameVisible()
    {
        SetActive(true);
    }

    void OnBecameInvisible()
    {
        SetActive(false);
    }

    private void SetActive(bool active)
    {
        this.enabled = active;
        _collider.enabled = active;
    }
}
