using UnityEngine;

/// <summary>
/// Draws this renderer with shadowMaterial only for cam. Every other camera sees the original
/// material.
/// </summary>
public class RenderBlack : MonoBehaviour
{
    public Camera cam;                  // The camera we need to watch out for when rendering
    public Material shadowMaterial;     // The material you want it to use while rendering the friends model
    Renderer _blackRenderer;            // The renderer for the friends mesh.
    Material originalMaterial;

    void Start()
    {
        _blackRenderer = this.GetComponent<Renderer>();
        if (_blackRenderer)
        {
            // Reading .material gives this renderer its own material instance, and that instance
            // is what gets restored.
            originalMaterial = _blackRenderer.material;
        }
    }

    // Called just before rendering any object in the scene.
    void OnWillRenderObject()
    {
        // Check to see if it's our camera being used
        if (Camera.current == cam)
        {
            // Covers a render that happens before Start has stored the material.
            if (originalMaterial == null)
            {
                originalMaterial = _blackRenderer.material;
            }
            _blackRenderer.material = shadowMaterial;
        }
    }

    // Called right after the object is rendered
    void OnRenderObject()
    {
        // If we have this object's renderer, replace the material back to the original
        if (_blackRenderer)
        {
            // Restores the material after each draw so the swap never carries over to the next
            // camera.
            _blackRenderer.material = originalMaterial;
        }
    }
}
