/*
 * Restarts every particle system and legacy Animation under this object, including inactive
 * children, either once or looping. Start plays them once.
 */
using UnityEngine;

public class ParticleAndAnimation : MonoBehaviour {

	private void Start () {
		this.PlayOnce();
	}

	/// <summary>
	/// Also runs from the component's context menu in the editor. The loop setting stays on the
	/// components until PlayOnce sets them back to play once.
	/// </summary>
	[ContextMenu("Play Loop")]
	public void PlayLoop()
	{
		var particles = this.GetComponentsInChildren<ParticleSystem>(true);
		
		foreach ( var p in particles )
		{
			p.loop = true;
			p.Play();
		}
		
		var anims = this.GetComponentsInChildren<Animation>(true);
		
		foreach ( var a in anims )
		{
			a.wrapMode = WrapMode.Loop;
			a.Play();
		}
    }

    [ContextMenu("Play Once")]
    public void PlayOnce()
    {
        var particles = this.GetComponentsInChildren<ParticleSystem>(true);

        foreach (var p in particles)
        {
            p.loop = false;
            p.Play();
        }

        var anims = this.GetComponentsInChildren<Animation>(true);

        foreach (var a in anims)
        {
            a.wrapMode = WrapMode.Once;
            a.Play();
        }
    }
}
