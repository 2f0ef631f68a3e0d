/*
 * Drives an AIPlayer by casting rays ahead of it and turning what they hit into the same input
 * events a swipe would produce. FixedUpdate picks a frame interval from the current frequency
 * level. On matching frames, CheckObstacle reads GetPassType for the current lane and either
 * jumps, rolls, or hands a fully blocked lane to CheckNeighborLan to choose a side lane. The
 * result feeds RecalculateFrequency, which raises the level after an obstacle and lowers it after
 * a clear check, while CalculateRayDis sets how far the rays reach.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AIPlayer))]
public class AIInput : MonoBehaviour
{
	private enum Hz
	{
		Low,
		Mid,
		High
	}
	private enum PassType
	{
		CantPass,
		PassUp,
		PassDown,
		NoneObstacle
	}
	/// <summary>
	/// Used as a layer mask, and the value 1 selects layer 0 only, so colliders on other layers are
	/// never detected.
	/// </summary>
	private static int _checkLayer = 1;
	private int _midInterval;
	private int _lowInterval;
	private AIPlayer _handlePlayer;
	private AIInput.Hz _checkFrequency;
	[Header("动作检测更新帧长度")]
	public int CheckActionInterval = 2;
	[Header("检测距离"), Range(2f, 15f)]
	public float CheckDis = 6f;
	/// <summary>
	/// Actual forward ray length; the initial 10 is replaced in Start by CheckDis times 1.
	/// </summary>
	private float _trulyCheckDis = 10f;
	private int _interval = 1;
	private readonly Vector3 _upRayOffset = Vector3.up * 1.5f;
	private readonly Vector3 _downRayOffset = Vector3.up * 0.4f;
	private readonly Vector3 _neighborRayOffset = Vector3.forward * 2f + Vector3.up;
	private void Start()
	{
		this._handlePlayer = base.GetComponent<AIPlayer>();
		this._checkFrequency = AIInput.Hz.Low;
		// With the default CheckActionInterval of 2, checks run every 2 frames at High, every 4 at
		// Mid and every 8 at Low; CheckActionInterval must not be zero or the modulo in
		// FixedUpdate divides by zero.
		this._midInterval = this.CheckActionInterval * 2;
		this._lowInterval = this.CheckActionInterval * 4;
		this.CalculateRayDis(1f);
	}
	public void FixedUpdate()
	{
		if (MonoBehaviourSingleton<GameController>.Instance.IsPlaying)
		{
			switch (this._checkFrequency)
			{
			case AIInput.Hz.Low:
				this._interval = this._lowInterval;
				break;
			case AIInput.Hz.Mid:
				this._interval = this._midInterval;
				break;
			case AIInput.Hz.High:
				this._interval = this.CheckActionInterval;
				break;
			}
			// Uses the global frame count, so every AI with the same interval checks on the same
			// frames.
			if (Time.frameCount % this._interval == 0)
			{
				this.RecalculateFrequency(this.CheckObstacle());
			}
		}
	}
	/// <summary>
	/// Moves one level per check, so reaching High from Low takes two checks in a row that find an
	/// obstacle, and one clear check at High drops only to Mid.
	/// </summary>
	private void RecalculateFrequency(bool hasObstacle)
	{
		switch (this._checkFrequency)
		{
		case AIInput.Hz.Low:
			if (hasObstacle)
			{
				this._checkFrequency = AIInput.Hz.Mid;
			}
			break;
		case AIInput.Hz.Mid:
			this._checkFrequency = ((!hasObstacle) ? AIInput.Hz.Low : AIInput.Hz.High);
			break;
		case AIInput.Hz.High:
			if (!hasObstacle)
			{
				this._checkFrequency = AIInput.Hz.Mid;
			}
			break;
		}
	}
	private bool CheckObstacle()
	{
		// Every outcome except a clear lane counts as an obstacle, including a blocked lane where
		// no sideways move turns out to be possible.
		bool result = true;
		switch (this.GetPassType(this._handlePlayer.SelfTransform.position))
		{
		case AIInput.PassType.CantPass:
			this.CheckNeighborLan();
			break;
		case AIInput.PassType.PassUp:
			this.ActionInput(InputType.SwipeUp);
			break;
		case AIInput.PassType.PassDown:
			this.ActionInput(InputType.SwipeDown);
			break;
		case AIInput.PassType.NoneObstacle:
			result = false;
			break;
		}
		return result;
	}
	/// <summary>
	/// Called only when the current lane is blocked at both heights; a double-tap jump is used
	/// whenever no neighbouring lane is open.
	/// </summary>
	private void CheckNeighborLan()
	{
		// GetLanePos keeps the AI's own y and z, so this is the mid-lane point level with the AI.
		Vector3 lanePos = this._handlePlayer.GetLanePos(PlayerController.PlayerLane.MidLane);
		AIInput.PassType passType = AIInput.PassType.NoneObstacle;
		switch (this._handlePlayer.CurrentLane)
		{
		case PlayerController.PlayerLane.LeftlLane:
			// The sideways probe starts 2 units ahead of the AI and 1 unit up, and reaches 2 units
			// toward the neighbouring lane.
			if (Physics.Raycast(this._handlePlayer.SelfTransform.position + this._neighborRayOffset, Vector3.right * 2f, 2f, AIInput._checkLayer))
			{
				this.ActionInput(InputType.FingerDoubleTap);
			}
			else
			{
				passType = this.GetPassType(lanePos);
				this.ActionInput((passType == AIInput.PassType.CantPass) ? InputType.FingerDoubleTap : InputType.SwipeRight);
			}
			break;
		case PlayerController.PlayerLane.MidLane:
		{
			bool leftBlocked = Physics.Raycast(this._handlePlayer.SelfTransform.position + this._neighborRayOffset, Vector3.left * 2f, 2f, AIInput._checkLayer);
			bool rightBlocked = Physics.Raycast(this._handlePlayer.SelfTransform.position + this._neighborRayOffset, Vector3.right * 2f, 2f, AIInput._checkLayer);
			if (leftBlocked && rightBlocked)
			{
				this.ActionInput(InputType.FingerDoubleTap);
			}
			else if (leftBlocked)
			{
				passType = this.GetPassType(this._handlePlayer.GetLanePos(PlayerController.PlayerLane.RightLane));
				this.ActionInput((passType == AIInput.PassType.CantPass) ? InputType.FingerDoubleTap : InputType.SwipeRight);
			}
			else if (rightBlocked)
			{
				passType = this.GetPassType(this._handlePlayer.GetLanePos(PlayerController.PlayerLane.LeftlLane));
				this.ActionInput((passType == AIInput.PassType.CantPass) ? InputType.FingerDoubleTap : InputType.SwipeLeft);
			}
			else
			{
				// When both sides are open, the left lane is tried first, and the right lane only
				// if the left one is fully blocked.
				passType = this.GetPassType(this._handlePlayer.GetLanePos(PlayerController.PlayerLane.LeftlLane));
				if (passType == AIInput.PassType.CantPass)
				{
					passType = this.GetPassType(this._handlePlayer.GetLanePos(PlayerController.PlayerLane.RightLane));
					this.ActionInput((passType == AIInput.PassType.CantPass) ? InputType.FingerDoubleTap : InputType.SwipeRight);
				}
				else
				{
					this.ActionInput(InputType.SwipeLeft);
				}
			}
			break;
		}
		case PlayerController.PlayerLane.RightLane:
			if (Physics.Raycast(this._handlePlayer.SelfTransform.position + this._neighborRayOffset, Vector3.left * 2f, 2f, AIInput._checkLayer))
			{
				this.ActionInput(InputType.FingerDoubleTap);
			}
			else
			{
				passType = this.GetPassType(lanePos);
				this.ActionInput((passType == AIInput.PassType.CantPass) ? InputType.FingerDoubleTap : InputType.SwipeLeft);
			}
			break;
		}
	}
	/// <summary>
	/// A low ray 0.4 units up and a high ray 1.5 units up both point along world forward. A hit on
	/// only the low ray means jump, a hit on only the high ray means roll, and hits on both mean
	/// the lane is blocked. The high ray's result overwrites the low one only when both hit, and
	/// that case becomes CantPass anyway.
	/// </summary>
	private AIInput.PassType GetPassType(Vector3 pos)
	{
		AIInput.PassType result = AIInput.PassType.NoneObstacle;
		int hitCount = 0;
		if (Physics.Raycast(pos + this._downRayOffset, Vector3.forward, this._trulyCheckDis, AIInput._checkLayer))
		{
			result = AIInput.PassType.PassUp;
			hitCount++;
		}
		if (Physics.Raycast(pos + this._upRayOffset, Vector3.forward, this._trulyCheckDis, AIInput._checkLayer))
		{
			result = AIInput.PassType.PassDown;
			hitCount++;
		}
		if (hitCount == 2)
		{
			result = AIInput.PassType.CantPass;
		}
		return result;
	}
	private void ActionInput(InputType inputType)
	{
		this._handlePlayer.OnInputEvent(inputType);
	}
	/// <summary>
	/// acc is a speed ratio; for example, acc 1.5 with the default CheckDis of 6 gives rays 9 units
	/// long, so faster AIs look further ahead.
	/// </summary>
	public void CalculateRayDis(float acc)
	{
		this._trulyCheckDis = this.CheckDis * acc;
	}
}
