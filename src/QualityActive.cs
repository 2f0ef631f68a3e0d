/*
 * Shows this object's renderer only when the current graphics quality is at or above
 * ActiveQualityType, comparing the enum values by order. The check runs on every enable and on
 * each quality change while the object is enabled, and it does nothing if there is no Renderer.
 */
using UnityEngine;

public class QualityActive : MonoBehaviour
{
	private Renderer _renderer;
	public GraphicsQualityType ActiveQualityType;
	private void Awake()
	{
		this._renderer = base.GetComponent<Renderer>();
	}
	private void OnEnable()
	{
		// Each enable adds a subscription, and each disable (also on destroy) removes it.
		MonoBehaviourSingleton<QualityManager>.Instance.OnQualityChanged += this.CheckActive;
		this.CheckActive();
	}
	private void OnDisable()
	{
		MonoBehaviourSingleton<QualityManager>.Instance.OnQualityChanged -= this.CheckActive;
	}
	private void CheckActive()
	{
		if (this._renderer != null)
		{
			this._renderer.enabled = (MonoBehaviourSingleton<QualityManager>.Instance.GetQualityType() >= this.ActiveQualityType);
		}
	}
}
