/*
 * Each time this object is enabled with a positive AutoRecycleTime, it hands its transform back to
 * the pool's particle recycler after that many seconds.
 */
using UnityEngine;

public class CollectParticle : MonoBehaviour
{
	public float AutoRecycleTime = 1f;
	private void OnEnable()
	{
		if (this.AutoRecycleTime > 0f)
		{
			base.Invoke("Recycle", this.AutoRecycleTime);
		}
	}
	private void Recycle()
	{
		MonoBehaviourSingleton<PoolManagerHandler>.Instance.RecycleParticle(base.transform);
	}
}
