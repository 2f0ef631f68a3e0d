/*
 * Holds the jetpack and magnet attachment points on the player model, creates the jetpack visual
 * on its first use and then reuses it, and switches the model's mesh renderers on or off together.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PlayerModelRefs : MonoBehaviour 
{
	public Transform JetpackPos;
	public Transform MagnetPos;
	List<MeshRenderer> renderers;
	Transform _jetpack;

	public void EndJetpackEvent()
	{
		JetpackPos.gameObject.SetActive(false);
	}

	public void OnJetpackEvent()
	{
		JetpackPos.gameObject.SetActive(true);
		// The jetpack copy is created only once. Its renderer is added only if SetActive has
		// already built the list; otherwise SetActive builds the list later from whatever children
		// exist then.
		if (_jetpack == null) {
			_jetpack = Instantiate(PlayerController.Instance.ParticleController.JetPackTransform);
			_jetpack.SetParent(JetpackPos, false);
			_jetpack.gameObject.SetActive(true);
			if (renderers != null) {
				renderers.Add(_jetpack.GetComponentInChildren<MeshRenderer>());
			}
		}
	}

	public void SetActive(bool active)
	{
		if (renderers == null) {
			renderers = GetComponentsInChildren<MeshRenderer>().ToList();
		}
		for (int i = 0; i < renderers.Count; i++) {
			renderers[i].enabled = active;
		}
	}


	public void OnDisable()
	{
		EndJetpackEvent();
	}

	public void OnDestroy()
	{
		EndJetpackEvent();
	}
}
