/*
 * Moves a computer-controlled runner across lanes with a CharacterController, using jump, roll and
 * lane values read from the PlayerController singleton. Init must run first: it fetches the
 * components, loads the model, starts a repeating speed reroll and places the AI in a random lane.
 * Each FixedUpdate while the game is playing applies gravity, checks for landing, eases the lane
 * x, moves forward and times any roll, in that order. Input arrives through OnInputEvent, which
 * AIInput calls. The AI stays in WaitForPlayer until it is within range of the player and then
 * chases at randomly changing speeds.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerAnimatorManager), typeof(CharacterController))]
public class AIPlayer : SelfTransformMonoBehaviour
{
	public bool IsStumbling
	{
		get;
		set;
	}
	public bool IsFalling
	{
		get;
		set;
	}
	public bool IsJumping
	{
		get;
		set;
	}
	public bool IsRolling
	{
		get
		{
			return this._isRolling;
		}
	}
	private CharacterController _controller;
	private PlayerAnimatorManager MAnimatorManager;
	private PlayerModelRefs _playerModelRefs;
	private AIInput input;
	private float _baseSpeed;
	private float _moveSpeed;
	private AIPlayerState _currentState;
	private PlayerController _player;
	[HideInInspector]
	private float _verticalSpeed;
	private bool _isRolling;
	private float _targetLanePosition;
	private float _lanePosition;
	private float _rollDuration;
	/// <summary>
	/// Set when a jump is requested while falling; ApplyGravity replays it on landing and Roll
	/// clears it.
	/// </summary>
	private bool _isCacheJump;
	private float JumpHeight;
	[HideInInspector]
	public bool IsGrounded = true;
	[HideInInspector]
	public int PlayerId;
	private Vector3 _moveDelta;
	/// <summary>
	/// The z reached at the end of the last MoveForward; the next target is this value plus one
	/// step of forward travel.
	/// </summary>
	private float _zOffset;
	private RaycastHit _hit;
	private float _jumpAnimStartTime;
	[HideInInspector]
	public PlayerController.PlayerLane CurrentLane;
	[HideInInspector]
	public PlayerController.PlayerLane LastLane;
	private bool _isChangingLane;
	private float _lastChangeLaneTime;
	/// <summary>
	/// Lerp factor per physics step for lane easing; ChangeLane replaces this default with
	/// LaneShiftSpeed times PlayerAccelerate.
	/// </summary>
	private float _laneShiftSpeedValue = 0.1f;
	public void Init(int playerId, float baseSpeed, float speedChangeTime, AIPlayerState state)
	{
		this._player = MonoBehaviourSingleton<PlayerController>.Instance;
		// Must run first, because SetUpModel is where input, the animator manager and the
		// controller are fetched.
		this.SetUpModel(playerId);
		this.ResetProperties();
		this.MAnimatorManager.SetState(PlayerAnimatorState.Run);
		this._baseSpeed = baseSpeed;
		this.CalculateMoveSpeed();
		this.SetState(state);
		// ChangeSpeed acts only in Chase, so these repeats do nothing while the AI is waiting.
		base.InvokeRepeating("ChangeSpeed", speedChangeTime, speedChangeTime);
		this.SetUpPos();
	}
	private void ResetProperties()
	{
		// Captured before SetUpPos, which changes only x and y, so the forward baseline is the
		// spawn z.
		this._zOffset = this.SelfTransform.position.z;
	}
	private void SetUpPos()
	{
		Vector3 position = this.SelfTransform.position;
		// Integer Random.Range excludes the upper bound and gives -1, 0 or 1, which is cast
		// straight to a lane, so the lane enum must define those values.
		this.CurrentLane = (PlayerController.PlayerLane)UnityEngine.Random.Range(-1, 2);
		this._lanePosition = this._player.GetLanePos(this.CurrentLane);
		position.x = this._lanePosition;
		position.y = MonoBehaviourSingleton<AIPlayersManager>.Instance.InitAIHeight;
		this.SelfTransform.position = position;
	}
	private void ChangeSpeed()
	{
		if (this._currentState == AIPlayerState.Chase)
		{
			this._baseSpeed = MonoBehaviourSingleton<AIPlayersManager>.Instance.GetRandomSpeed();
			this.CalculateMoveSpeed();
			this.input.CalculateRayDis(this._moveSpeed / this._player.GetMinMoveSpeed());
		}
	}
	private void CalculateMoveSpeed()
	{
		this._moveSpeed = this._baseSpeed * this._player.PlayerAccelerate;
	}
	public GameObject SetUpModel(int playerId)
	{
		this.input = base.GetComponent<AIInput>();
		this.MAnimatorManager = base.GetComponent<PlayerAnimatorManager>();
		this._controller = base.GetComponent<CharacterController>();
		this.PlayerId = playerId;
		// The cast gives null for an asset that is not a GameObject; the component lookups above
		// still happen in that case.
		GameObject model = UnityEngine.Object.Instantiate(Resources.Load("Players/Player" + playerId)) as GameObject;
		if (model != null)
		{
			this.SetUpModel(model);
		}
		return model;
	}
	public void SetUpModel(GameObject obj)
	{
		int layer = LayerMask.NameToLayer("AIPlayer");
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].gameObject.layer = layer;
		}
		obj.transform.SetParent(this.SelfTransform, false);
		this._playerModelRefs = obj.GetComponent<PlayerModelRefs>();
		// The model prefab must carry PlayerAnimationEvent, or this line throws.
		obj.GetComponent<PlayerAnimationEvent>().IsPlayer = false;
		this.MAnimatorManager.PlayerAnimator = obj.GetComponent<Animator>();
	}
	public void SetState(AIPlayerState state)
	{
		this._currentState = state;
		switch (this._currentState)
		{
		case AIPlayerState.WaitForPlayer:
			// Waits 10 s, then checks every 3 s until the chase begins.
			base.InvokeRepeating("CheckWaitState", 10f, 3f);
			break;
		case AIPlayerState.Chase:
			// CancelInvoke by name stops every pending CheckWaitState repeat, including any
			// started by repeated WaitForPlayer calls.
			base.CancelInvoke("CheckWaitState");
			break;
		}
	}
	private void CheckWaitState()
	{
		// This is a plain difference, so an AI that is already behind the player also switches to
		// Chase.
		if (this.SelfTransform.position.z - this._player.ZOffset < MonoBehaviourSingleton<AIPlayersManager>.Instance.ActiveAILogicDis)
		{
			this.SetState(AIPlayerState.Chase);
			this.ChangeSpeed();
		}
	}
	private void FixedUpdate()
	{
		if (MonoBehaviourSingleton<GameController>.Instance.IsPlaying)
		{
			// Order matters: gravity updates _verticalSpeed and lane easing updates _lanePosition
			// before MoveForward reads both in the same step.
			this.ApplyGravity();
			this.CheckLanding();
			this.PlayerLaneChanging();
			this.MoveForward();
			this.UpdateRoll();
		}
	}
	public void ApplyGravity()
	{
		// Only a falling, grounded controller counts as landing, so the upward first step of a
		// jump is not cancelled.
		if (this._verticalSpeed < 0f && this._controller.isGrounded)
		{
			this.IsJumping = false;
			this.IsFalling = false;
			this._verticalSpeed = 0f;
			this.IsGrounded = true;
			this.CheckCacheJump();
		}
		// After landing, this makes the speed slightly negative again on every step, which keeps
		// MoveForward pressing the controller onto the ground.
		this._verticalSpeed -= this._player.GetGravity() * Time.deltaTime;
		if (!this._controller.isGrounded && !this.IsFalling && this._verticalSpeed < this._player.GetVerticalFallSpeedLimit() && !this._isRolling)
		{
			this.IsFalling = true;
		}
	}
	public void MoveForward()
	{
		Vector3 position = this.SelfTransform.position;
		// Inside FixedUpdate, Time.deltaTime is the fixed step; for example, a move speed of 10
		// with a 0.02 s step advances 0.2 units.
		float z = this._zOffset + this._moveSpeed * Time.deltaTime;
		this._moveDelta = Vector3.zero;
		if (this._verticalSpeed < 0f || this.IsJumping)
		{
			this._moveDelta = this._verticalSpeed * Time.deltaTime * Vector3.up;
		}
		// The x delta is the whole gap to the eased lane position, so x lands exactly on
		// _lanePosition unless a collision stops it.
		this._moveDelta.x = this._lanePosition - position.x;
		this._moveDelta.z = z - position.z;
		this._controller.Move(this._moveDelta);
		if (this.SelfTransform.position.y < 0f)
		{
			this.SelfTransform.SetY(0f);
		}
		// If a collision pushed the AI back below the previous z, the same delta is added directly
		// to the transform, bypassing the controller's collision.
		if (this.SelfTransform.GetZ() < this._zOffset)
		{
			this.SelfTransform.position = this.SelfTransform.position + this._moveDelta;
		}
		this._zOffset = this.SelfTransform.GetZ();
	}
	private void CheckLanding()
	{
		// Returns to Run only when the AI is falling, ground lies within 0.5 units below on the
		// player's ground layer, the animator is still in Jump, and more than 1 s has passed since
		// the jump began.
		if (this.IsFalling && Physics.Raycast(this.SelfTransform.position, Vector3.down, out this._hit, 0.5f, this._player.GroundLayer) && this.MAnimatorManager.IsInState(PlayerAnimatorState.Jump) && Time.timeSinceLevelLoad - this._jumpAnimStartTime > 1f)
		{
			this.MAnimatorManager.SetState(PlayerAnimatorState.Run);
		}
	}
	private void PlayerLaneChanging()
	{
		if (!this._isChangingLane)
		{
			return;
		}
		// Exponential easing per physics step: with a factor of 0.1 and a 2-unit gap, the gap
		// shrinks by 10% each step and falls below the 0.01 snap threshold after 51 steps.
		// Mathf.Lerp clamps the factor, so a factor of 1 or more snaps at once and a factor of 0
		// never finishes.
		this._lanePosition = Mathf.Lerp(this._lanePosition, this._targetLanePosition, this._laneShiftSpeedValue);
		if (Mathf.Abs(this._lanePosition - this._targetLanePosition) < 0.01f)
		{
			this._lanePosition = this._targetLanePosition;
			this._isChangingLane = false;
		}
	}
	public void Roll()
	{
		if (!this.IsRolling)
		{
			this._isRolling = true;
			this._isCacheJump = false;
			this._controller.center = Vector3.up * this._player.DownHeightCenter;
			this._controller.height = this._player.DownHeight;
			// A roll forces a fall at the launch speed of the last jump height; JumpHeight stays 0
			// until an input sets it, which gives zero speed.
			this._verticalSpeed = -this.CalculateJumpVerticalSpeed(this.JumpHeight);
			this.MAnimatorManager.SetState(PlayerAnimatorState.Roll);
			this._rollDuration = 0f;
		}
	}
	public void UpdateRoll()
	{
		if (this._isRolling)
		{
			this._rollDuration += Time.deltaTime;
			if (this._rollDuration > this._player.GetRollDuration())
			{
				this.MAnimatorManager.SetState(PlayerAnimatorState.Run);
				this.EndRoll();
				// Restarts the 0.3 s window that ChangeLane checks before hopping again in the
				// same turn animation.
				this._lastChangeLaneTime = Time.timeSinceLevelLoad;
			}
		}
	}
	public void CheckCacheJump()
	{
		if (this.IsGrounded && this._isCacheJump)
		{
			this.Jump();
			this._isCacheJump = false;
		}
	}
	public void EndRoll()
	{
		if (this._isRolling)
		{
			this._isRolling = false;
			this._controller.center = Vector3.up * this._player.StandingHeightCenter;
			this._controller.height = this._player.StandingHeight;
			// The taller standing capsule is moved 2 units down so it settles back onto the
			// ground.
			this._controller.Move(Vector3.down * 2f);
		}
	}
	public void Jump()
	{
		// Uses the controller's own ground flag, not IsGrounded, because lane-change hops never
		// clear IsGrounded.
		if (this._controller.isGrounded)
		{
			if (this._isRolling)
			{
				this.EndRoll();
			}
			this.IsJumping = true;
			this.IsFalling = false;
			this.IsGrounded = false;
			this._verticalSpeed = this.CalculateJumpVerticalSpeed(this.JumpHeight);
			this.MAnimatorManager.SetState(PlayerAnimatorState.Jump);
			this._jumpAnimStartTime = Time.timeSinceLevelLoad;
		}
		else if (this._verticalSpeed < 0f)
		{
			this._isCacheJump = true;
		}
	}
	public float CalculateJumpVerticalSpeed(float jumpHeight)
	{
		// Launch speed from v² = 2gh; for example, height 2 with gravity 20 gives sqrt(80), about
		// 8.94 units per second, which peaks 2 units up.
		return Mathf.Sqrt(2f * jumpHeight * this._player.GetGravity());
	}
	public void LeftSideMoving()
	{
		this.ChangeLeft();
	}
	public void RightSideMoving()
	{
		this.ChangeRight();
	}
	private void ChangeLeft()
	{
		switch (this.CurrentLane)
		{
		case PlayerController.PlayerLane.LeftlLane:
			break;
		case PlayerController.PlayerLane.MidLane:
			this.ChangeLane(PlayerController.PlayerLane.LeftlLane, PlayerAnimatorState.LeftTurn);
			break;
		case PlayerController.PlayerLane.RightLane:
			this.ChangeLane(PlayerController.PlayerLane.MidLane, PlayerAnimatorState.LeftTurn);
			break;
		}
	}
	private void ChangeRight()
	{
		switch (this.CurrentLane)
		{
		case PlayerController.PlayerLane.LeftlLane:
			this.ChangeLane(PlayerController.PlayerLane.MidLane, PlayerAnimatorState.RightTurn);
			break;
		case PlayerController.PlayerLane.MidLane:
			this.ChangeLane(PlayerController.PlayerLane.RightLane, PlayerAnimatorState.RightTurn);
			break;
		case PlayerController.PlayerLane.RightLane:
			break;
		}
	}
	private void ChangeLane(PlayerController.PlayerLane lane, PlayerAnimatorState state)
	{
		this._isChangingLane = true;
		this.LastLane = this.CurrentLane;
		this.CurrentLane = lane;
		this._targetLanePosition = this._player.GetLanePos(this.CurrentLane);
		this._laneShiftSpeedValue = this._player.LaneShiftSpeed * this._player.PlayerAccelerate;
		// The hop plays only from the ground, not while rolling or jumping, and not when the same
		// turn animation is still playing within 0.3 s of the last change; the lane target changes
		// in every case.
		if (this.IsGrounded && !this.IsRolling && !this.IsJumping && (!this.MAnimatorManager.IsInState(state) || Time.timeSinceLevelLoad - this._lastChangeLaneTime > 0.3f))
		{
			this._lastChangeLaneTime = Time.timeSinceLevelLoad;
			// IsJumping lets MoveForward apply the upward hop speed; ApplyGravity clears it on
			// landing.
			this.IsJumping = true;
			this._verticalSpeed = this.CalculateJumpVerticalSpeed(this._player.LaneShiftHeight);
			this.MAnimatorManager.SetState(state);
		}
	}
	public Vector3 GetLanePos(PlayerController.PlayerLane lane)
	{
		Vector3 position = this.SelfTransform.position;
		position.x = this._player.GetLanePos(lane);
		return position;
	}
	public void OnInputEvent(InputType inputType)
	{
		switch (inputType)
		{
		case InputType.SwipeUp:
			// JumpHeight is set before Jump so that a buffered jump and a later Roll use it too; a
			// swipe up jumps twice the normal height and a double tap 1.2 times.
			this.JumpHeight = this._player.JumpHeightNormal * 2f;
			this.Jump();
			break;
		case InputType.SwipeDown:
			this.Roll();
			break;
		case InputType.SwipeLeft:
			this.LeftSideMoving();
			break;
		case InputType.SwipeRight:
			this.RightSideMoving();
			break;
		case InputType.FingerDoubleTap:
			this.JumpHeight = this._player.JumpHeightNormal * 1.2f;
			this.Jump();
			break;
		}
	}
}
