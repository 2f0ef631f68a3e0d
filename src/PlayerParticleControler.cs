/*
 * Shows and hides the player's effect objects (magnet, sprint, super sprint and shield) and plays
 * the coin-collect particles. ResetParticle runs on Start and turns every effect off. It also
 * makes sure one magnet copy sits under the model's MagnetPos, and PlayMagnet and StopMagnet then
 * toggle that copy.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerParticleControler : MonoBehaviour
{

	[SerializeField]
	ParticleSystem _collectCoinPartical;

	[SerializeField]
	GameObject _magnet;

	[SerializeField]
	GameObject _shieldGameObject;

	[SerializeField]
	GameObject _sprintGameObject;
	
	[SerializeField]
	GameObject _superSprintGameObject;

	GameObject _tempMagnet;

	[SerializeField]
	ParticleSystem _coinFlyParticle;

    public Transform JetPackTransform;
    
    void Start()
    {
        ResetParticle();
    }
    
	public void ResetParticle () //复活
	{
		_collectCoinPartical.gameObject.SetActive(true);
		_coinFlyParticle.gameObject.SetActive(true);
		
		_collectCoinPartical.Stop(true);
		_coinFlyParticle.Stop();
		
		_magnet.SetActive(false);
		_sprintGameObject.SetActive(false);
		_shieldGameObject.SetActive(false);
		_superSprintGameObject.SetActive(false);
		
		// An existing child of MagnetPos is reused so that repeated resets do not stack magnet
		// copies; only the first child is taken and hidden.
		if (PlayerController.Instance._playerModelRefs.MagnetPos.childCount == 0) {
			
			// _magnet was just deactivated above, so the copy starts hidden until PlayMagnet.
			_tempMagnet = Instantiate(_magnet) as GameObject;
			_tempMagnet.transform.SetParent(PlayerController.Instance._playerModelRefs.MagnetPos, false);
		}
		else {
			_tempMagnet = PlayerController.Instance._playerModelRefs.MagnetPos.GetChild(0).gameObject;
			StopMagnet();
		}
		// In both cases the magnet ends up centred on MagnetPos.
		_tempMagnet.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// num sets how many fly particles this single burst emits.
	/// </summary>
	public void PlayCollectCoin(int num) {
		_collectCoinPartical.Play(true);
		_coinFlyParticle.Emit(num);
	}
	
	public void PlayMagnet() {
		_tempMagnet.SetActive(true);
	}
	
	public void StopMagnet() {
		_tempMagnet.SetActive(false);
	}

	public void PlaySprint() {
		_sprintGameObject.SetActive(true);
	}

	public void StopSprint() {
		_sprintGameObject.SetActive(false);
	}
	
	public void PlaySuperSprint() {
		_superSprintGameObject.SetActive(true);
	}
	
	public void StopSuperSprint() {
		_superSprintGameObject.SetActive(false);
	}

	public void PlayShield() {
		_shieldGameObject.SetActive(true);
	}

	public void StopShield() {
		_shieldGameObject.SetActive(false);
	}
}
