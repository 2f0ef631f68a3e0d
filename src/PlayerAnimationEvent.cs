/*
 * Receives animation end events; for the player, jump, attack, jetpack landing and down ends
 * return the animator to Run unless the player is dead.
 */
using UnityEngine;

public class PlayerAnimationEvent : MonoBehaviour {

	/// <summary>
	/// When false, every handler here leaves the player untouched.
	/// </summary>
	public bool IsPlayer = true;

	public void OnJumpEnd()
	{
		TurnStateToRun();
	}

	/// <summary>
	/// Turn and roll ends are accepted but leave the animator state unchanged.
	/// </summary>
	public void OnLeftTurnEnd()
	{
	}

	public void OnRightTurnEnd()
	{
	}


	public void OnRollEnd()
	{
	}

	public void OnAttackEnd()
	{
		TurnStateToRun();
	}

	public void OnJetPackLandEnd()
	{
		TurnStateToRun();
	}

	public void OnDownEnd()
	{
		TurnStateToRun();
	}

	protected void TurnStateToRun()
	{
		if(IsPlayer &&!MonoBehaviourSingleton<PlayerController>.Instance.IsInState(PlayerStates.PlayerDead))
		{
			MonoBehaviourSingleton<PlayerController>.Instance.MAnimatorManager.SetState(PlayerAnimatorState.Run);
		}
	}

	public void OnIdleEnd()
	{
		if(IsPlayer)
		{
			MonoBehaviourSingleton<PlayerController>.Instance.MAnimatorManager.OnIdleEnd();
		}
	}

	public void OnDeathAnimEnd()
	{
		if(IsPlayer)
		{
			MonoBehaviourSingleton<PlayerController>.Instance.DeathAnimEnd();
		}
	}
}
