/*
 * Runs a lane-based runner character on a CharacterController. Each physics step applies gravity,
 * raises speed, eases x toward the target lane and moves forward along z by MoveSpeed. Swipes
 * arrive as InputManager events and become jumps, rolls or lane changes, while _currentState
 * decides which physics steps and which inputs apply. Touch* pickups start power-ups through
 * ItemPowerUpManager and change speed. The matching End* methods restore _CurrentSpeed and usually
 * start a blinking period in which obstacles break instead of hurting. Jetpack, protection and
 * Reset code read _playerModelRefs, which SetUpModel fills.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Unity adds a PlayerAnimatorManager with this component, but MAnimatorManager is never looked up
/// here, so that field must be assigned.
/// </summary>
[RequireComponent(typeof(PlayerAnimatorManager))]
public class PlayerController : MonoBehaviourSingleton<PlayerController>, IDamageable
{
    /// <summary>
    /// The values are lane offsets in widths, so GetLanePos places lanes at x = -2, 0 and 2 when
    /// _laneWidth is 2.
    /// </summary>
    public enum PlayerLane
    {
        LeftlLane = -1,
        MidLane = 0,
        RightLane = 1
    }

    [Space(10)]
    public PlayerAnimatorManager MAnimatorManager;
    public PlayerParticleControler ParticleController;
    public PlayerObstacleCheck ObstacleCheck;
    public SkillChecker PlayerAndPetSkill;

    [HideInInspector]
    public float JumpHeight;
    public AnimationCurve SuperSneakersJumpCurve;
    /// <summary>
    /// Records the z span and starting height of a jump-pad jump. MoveForward then takes y from
    /// SuperSneakersJumpCurve by progress along z instead of from gravity.
    /// </summary>
    struct SuperSneakersJump
    {
        public float ZStart, ZLength, ZEnd, YStart;
    }
    /// <summary>
    /// Null unless a jump-pad jump is in progress. MoveForward clears it once _zOffset reaches
    /// ZEnd.
    /// </summary>
    SuperSneakersJump? _superSneakersJump;

    /// <summary>
    /// Lane x that lane changes ease toward. _lanePosition is the x that MoveForward actually
    /// drives the controller to.
    /// </summary>
    private float _targetLanePosition;
    private float _lanePosition;

    /// <summary>
    /// Seconds spent in the current roll, compared with RollDuration in UpdateRoll.
    /// </summary>
    private float _rollDuration;

    /// <summary>
    /// Signed vertical velocity, positive upward. ApplyGravity lowers it every running step.
    /// </summary>
    [HideInInspector]
    private float _verticalSpeed;

    /// <summary>
    /// Forward distance. It is re-read from the transform after each Move, so a blocked controller
    /// does not run ahead of it.
    /// </summary>
    private float _zOffset;

    [HideInInspector]
    public Transform SelfTransform;

    private float _playerJetPackEndPosZ;

    /// <summary>
    /// PlayerAccelerate is MoveSpeed / MinMoveSpeed and scales the run animation and lane-shift
    /// speed. _CurrentSpeed keeps the last speed set outside a special-speed power-up, which End*
    /// methods restore.
    /// </summary>
    public float MoveSpeed = 10;
    [SerializeField] private float MinMoveSpeed = 10;
    [SerializeField] private float MaxMoveSpeed = 14;
    /// <summary>
    /// Added to MoveSpeed by Adjustspeed. With the defaults, going from 10 to 14 takes 134
    /// increments of 0.03.
    /// </summary>
    [SerializeField] private float _increaseSpeedTime = 0.03f;
    [HideInInspector]
    public float PlayerAccelerate = 1;
    private float _CurrentSpeed = 10;
    [Header("加速带速度")]
    [SerializeField]
    private float _sprintSpeed = 20;
    [Header("无敌冲刺速度")]
    [SerializeField]
    private float _superSprintSpeed = 20;
    [Space(5)]
    [Header("火箭参数")]
    [SerializeField]
    private float _jetPackSpeed = 30;
    [SerializeField]
    private float JetpackHeight = 20;
    [SerializeField]
    private float _jetPackUpSpeed = 30;
    [Space(5)]
    [Header("跳跃参数")]
    [SerializeField]
    private float Gravity = 20;
    public float JumpHeightNormal = 5;
    [Header("弹跳器")]
    public float JumpHeightSuperSneakers = 8F;
    [Space(5)]
    [Header("CController设置")]
    [SerializeField]
    private float _standingHeight = 1.2f;
    [SerializeField]
    private float _downHeight = 0.6f;
    [SerializeField]
    private float _standingHeightCenter = 0.6f;
    [SerializeField]
    private float _downHeightCenter = 0.3f;
    [Space(5)]
    [Header("路宽")]
    [SerializeField]
    private float _laneWidth = 2f;

    [Header("切道速度")]
    [SerializeField]
    private float _laneShiftSpeed = 0.1f;
    private float _laneShiftSpeedValue = 0.1f;
    [Header("切道跳跃高度")]
    [SerializeField]
    private float _laneShiftHeight = 0.3f;
    [Space(5)]
    [Header("下铲时间")]
    [SerializeField]
    private float RollDuration = 0.5f;
    [Space(5)]
    [Header("最小下落速度")]
    [SerializeField]
    private float VerticalFallSpeedLimit = -1;
    [Space(5)]
    [Header("巨大化")]
    [SerializeField]
    private float _giantScale = 3;

    [SerializeField]
    private float _giantScaleTime = 0.2f;

    [SerializeField]
    private float _giantMoveSpeed = 10;

    /// <summary>
    /// Multiplies the accelerometer x added to the lane position each physics step while Giant is
    /// active.
    /// </summary>
    [SerializeField]
    private float _giantSpeedX = 10;

    /// <summary>
    /// Range of x allowed while Giant, independent of lane width.
    /// </summary>
    [SerializeField]
    private Vector2 _giantClampX = new Vector2(-1.5f, 1.5f);


    public float GetMinMoveSpeed()
    {
        return MinMoveSpeed;
    }

    /// <summary>
    /// Chooses the FixedUpdate branch and which inputs are handled. Only SetState writes it.
    /// </summary>
    private PlayerStates _currentState = PlayerStates.Idle;

    public float StandingHeight
    {
        get { return _standingHeight; }
    }

    public float DownHeight
    {
        get { return _downHeight; }
    }

    public float StandingHeightCenter
    {
        get { return _standingHeightCenter; }
    }

    public float DownHeightCenter
    {
        get { return _downHeightCenter; }
    }

    public float LaneWidth
    {
        get { return _laneWidth; }
    }

    public float LaneShiftSpeed
    {
        get { return _laneShiftSpeed; }
    }

    public float LaneShiftHeight
    {
        get { return _laneShiftHeight; }
    }

    public float ZOffset
    {
        get { return _zOffset; }
    }

    public float GetRollDuration()
    {
        return RollDuration;
    }

    public float GetVerticalFallSpeedLimit()
    {
        return VerticalFallSpeedLimit;
    }

    public Vector3 GetPlayerPosition()
    {
        return SelfTransform.position;
    }


    public float GetGravity()
    {
        return Gravity;
    }

    public float PlayerJetPackEndPosZ
    {
        get { return _playerJetPackEndPosZ; }
    }

    [HideInInspector]
    public bool IsGrounded = true;

    public bool IsPlayerDead
    {
        get { return _currentState == PlayerStates.PlayerDead; }
    }

    private CharacterController _controller;
    [HideInInspector]
    public PlayerModelRefs _playerModelRefs;

    private CamTargetMovement CameraTarget;
    /// <summary>
    /// Double jumping needs IsDoubleJump. A grounded Jump arms CanDoubleJump and DoubleJump disarms
    /// it, so at most one extra jump follows each ground jump.
    /// </summary>
    private bool CanDoubleJump;
    private bool IsDoubleJump;
    /// <summary>
    /// True during the DoProtect blink; obstacles hit in that time are broken instead of hurting.
    /// </summary>
    private bool _isProtected;
    /// <summary>
    /// A jump swipe received while descending, replayed by CheckCacheJump on landing.
    /// </summary>
    private bool _isCacheJump;

    public Transform TearchPosition;
    private bool _isRolling;
    private Vector3 _moveDelta;
    /// <summary>
    /// Shared hit buffer for the ground raycasts; only whether they hit is used.
    /// </summary>
    private RaycastHit _hit;
    private float _jumpAnimStartTime;

    public event Action OnJetpackEvent;
    public event Action EndJetpackEvent;

    public event Action OnSprintEvent;
    public event Action EndSprintEvent;

    public event Action OnSuperSprintEvent;
    public event Action EndSuperSprintEvent;

    public event Action OnAcceleratorEvent;
    public event Action EndAcceleratorEvent;

    public event Action OnGiantEvent;
    public event Action EndGiantEvent;

    public float StandHeight
    {
        get { return _standingHeight; }
    }

    /// <summary>
    /// Caches components. SkillChecker is fetched here even if one was set in the inspector, and
    /// stays disabled until StartRun. _groundLayer holds a layer-mask value from GetMask, not a
    /// layer index.
    /// </summary>
    void Awake()
    {
        base.Awake();
        SelfTransform = transform;
        _controller = GetComponent<CharacterController>();
        PlayerAndPetSkill = GetComponent<SkillChecker>();
        PlayerAndPetSkill.enabled = false;
        _groundLayer = LayerMask.GetMask("Ground");
    }

    void Start()
    {
        // Movement input reaches the player only through this handler.
        MonoBehaviourSingleton<InputManager>.Instance.OnInputEvent += InputManager_OnInputEvent;
    }

    /// <summary>
    /// Loads the prefab at "Players/Player" plus the id, for example "Players/Player3". The as cast
    /// yields null when the instance is not a GameObject, and then nothing is wired and null is
    /// returned.
    /// </summary>
    public GameObject SetUpModel(int playerId)
    {
        var obj = Instantiate(Resources.Load("Players/Player" + playerId)) as GameObject;
        if (obj)
        {
            SetUpModel(obj);
        }
        return obj;
    }

    /// <summary>
    /// Parents the model without keeping its world position, so it takes its local transform under
    /// the player. The Animator on the model becomes the one MAnimatorManager drives.
    /// </summary>
    public void SetUpModel(GameObject obj)
    {
        obj.transform.SetParent(SelfTransform, false);
        _playerModelRefs = obj.GetComponent<PlayerModelRefs>();
        MAnimatorManager.PlayerAnimator = obj.GetComponent<Animator>();
    }

    /// <summary>
    /// Clears per-run movement, jump, lane and speed state. The flags are cleared before
    /// StopAllCoroutines, so a protection blink, wrong-lane bump or scaling stopped part-way leaves
    /// no stale flag behind.
    /// </summary>
    public void Reset()
    {
        IsDoubleJump = false;
        CanDoubleJump = false;

        MoveSpeed = MinMoveSpeed;
        _CurrentSpeed = MoveSpeed;
        PlayerAccelerate = 1;

        IsGrounded = true;
        _isProtected = false;
        _isCacheJump = false;
        _zOffset = 0;
        _verticalSpeed = 0f;
        _isRolling = false;
        _isWrongChange = false;
        CurrentLane = PlayerLane.MidLane;
        // Puts x at the mid-lane center. _targetLanePosition is left as it was, but
        // _isChangingLane is false, so it is not read until the next lane change sets it.
        _lanePosition = GetLanePos(CurrentLane);
        ResetCharacterModelLocalRotation();

        JumpHeight = JumpHeightNormal;

        ParticleController.ResetParticle();

        if (PlayData.CGTearch)
        {
            SelfTransform.position = Vector3.zero;
            _moveDelta = Vector3.zero;
        }
        else
        {
            // Starts from TearchPosition. _zOffset takes its z so MoveForward continues forward
            // from there instead of snapping back to z = 0.
            SelfTransform.position = TearchPosition.position;
            _zOffset = TearchPosition.position.z;
        }
        _lastChangeLaneTime = 0;
        _isChangingLane = false;
        StopAllCoroutines();

        if (_playerModelRefs != null)
        {
            // Shows the model again in case a stopped blink left it hidden.
            _playerModelRefs.SetActive(true);
        }
    }

    /// <summary>
    /// Prepares a run: reset, load player data for the chosen hero, then set up skills while
    /// SkillChecker is disabled. Hero_Use and Pet_Use are passed minus one.
    /// </summary>
    public void StartRun()
    {
        Reset();
        SingletonObject<PlayerDataManager>.Instance.Init(PlayData.Hero_Use);
        PlayerAndPetSkill.enabled = false;
        PlayerAndPetSkill.InitPlayerSkill(PlayData.Hero_Use-1);
        PlayerAndPetSkill.InitPetSkill(PlayData.Pet_Use-1);
        // Only the game and animator states change here. _currentState is untouched, and
        // FixedUpdate moves the player only after SetState(Running).
        MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GamePlay);
        MAnimatorManager.SetState(PlayerAnimatorState.Run);
        PlayerAndPetSkill.enabled = true;
    }

    /// <summary>
    /// Consumes a one-shot flag from PlayerDataManager and starts the run with a super sprint at
    /// _superSprintSpeed.
    /// </summary>
    public void CheckStartSuperShield()
    {
        if (SingletonObject<PlayerDataManager>.Instance.StartSuperShield)
        {
            SingletonObject<PlayerDataManager>.Instance.StartSuperShield = false;
            ParticleController.PlaySuperSprint();
            MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UseStartSprint();
            SetSpeed(_superSprintSpeed);
        }
    }

    public void SetplayerModelRef()
    {
        if (_playerModelRefs != null)
        {
            _playerModelRefs.SetActive(true);
        }
    }

    /// <summary>
    /// Skipped while paused. Tips the model's x rotation back to zero at 90 degrees per second and
    /// keeps y and z, so a 45 degree tilt levels out in half a second.
    /// </summary>
    void Update()
    {
        if (MonoBehaviourSingleton<GameController>.Instance.IsGamePaused)
            return;

        var rotation = GetCharacterModelLocalRotation();
        var targetRotation = Quaternion.Euler(0, rotation.eulerAngles.y, rotation.eulerAngles.z);
        SetCharacterModelLocalRotation(Quaternion.RotateTowards(rotation, targetRotation, 90f * Time.deltaTime));
    }


    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step. When running, gravity and lane x
    /// are updated before MoveForward consumes them, and roll timing runs after. Win and Faild have
    /// no branch, so the player stands still in those states.
    /// </summary>
    void FixedUpdate()
    {
        switch (_currentState)
        {
            case PlayerStates.PlayerDead:
                // A dead player keeps falling under gravity until the controller is grounded and a
                // 0.5 unit ray also hits the Ground layer.
                if (!_controller.isGrounded || !Physics.Raycast(SelfTransform.position, Vector3.down, out _hit,
                    0.5f, _groundLayer))
                {
                    _verticalSpeed -= Gravity * Time.deltaTime;
                    _moveDelta = _verticalSpeed*Time.deltaTime*Vector3.up;
                    _controller.Move(_moveDelta);
                }
                break;
            case PlayerStates.Idle:
                break;
            case PlayerStates.Running:
                ApplyGravity();
                Adjustspeed();
                CheckLanding();
                PlayerLaneChanging();
                UpdateGiantX();
                MoveForward();
                UpdateRoll();
                break;
            case PlayerStates.Fly:
                PlayerLaneChanging();
                MoveForward();
                break;
        }
    }

    /// <summary>
    /// In the tutorial, TutorialManager can reject an action so it does nothing. While Giant is
    /// active all swipes are ignored and steering comes from the accelerometer in UpdateGiantX.
    /// </summary>
    private void InputManager_OnInputEvent(object sender, InputEventArgs inputEventArgs)
    {
        if (MonoBehaviourSingleton<GameController>.Instance.CurrentState == GameState.GameTutorial && !MonoBehaviourSingleton<TutorialManager>.Instance.ActionTutorial(inputEventArgs.InputType))
        {
            return;
        }
        if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.Giant))
        {
            return;
        }
        switch (inputEventArgs.InputType)
        {
            case InputType.SwipeUp:
            case InputType.SwipeDown:
            case InputType.SwipeLeft:
            case InputType.SwipeRight:
            case InputType.FingerTap:
            case InputType.FingerDoubleTap:
                HandleProductionInput(inputEventArgs.InputType);
                break;
        }
    }

    /// <summary>
    /// Running handles all four swipes. Flying allows only lane changes, without the side obstacle
    /// check. Taps are accepted but do nothing.
    /// </summary>
    private void HandleProductionInput(InputType inputType)
    {
        if (IsInState(PlayerStates.Running))
        {
            switch (inputType)
            {
                case InputType.SwipeUp:
                    // Resets the height because a previous action may have changed JumpHeight;
                    // Jump and DoubleJump both read it.
                    JumpHeight = JumpHeightNormal;
                    Jump();
                    break;
                case InputType.SwipeDown:
                    Roll();
                    break;
                case InputType.SwipeLeft:
                    LeftSideMoving();
                    break;
                case InputType.SwipeRight:
                    RightSideMoving();
                    break;
                case InputType.FingerDoubleTap:
                    break;
                case InputType.FingerTap:
                    break;
            }
        }
        else if (IsInState(PlayerStates.Fly))
        {
            switch (inputType)
            {
                case InputType.SwipeLeft:
                    ChangeLeft();
                    break;

                case InputType.SwipeRight:
                    ChangeRight();
                    break;
            }
        }
    }

    /// <summary>
    /// Runs on physics steps that fall in a render frame whose count is a multiple of 60, and not
    /// during special-speed power-ups. For example, 13.99 + 0.03 = 14.02 is capped to MaxMoveSpeed
    /// 14.
    /// </summary>
    private void Adjustspeed()
    {
        if (Time.frameCount % 60 == 0 && !MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInSpecialSpeed())
        {
            var tempSpeed = MoveSpeed + _increaseSpeedTime;
            SetSpeed(tempSpeed > MaxMoveSpeed ? MaxMoveSpeed : tempSpeed);
        }
    }

    /// <summary>
    /// While IsInSpecialSpeed is true, _CurrentSpeed is left alone, so the speed from before the
    /// power-up survives for End* methods to restore. Setting 20 with MinMoveSpeed 10 gives
    /// PlayerAccelerate 2, which doubles the run animation speed.
    /// </summary>
    public void SetSpeed(float speed)
    {
        if (!MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInSpecialSpeed())
        {
            _CurrentSpeed = speed;
        }
        MoveSpeed = speed;
        PlayerAccelerate = MoveSpeed / MinMoveSpeed;
        MAnimatorManager.SetAnimRunSpeed(PlayerAccelerate);
    }

    public bool IsStumbling { get; set; }

    public bool IsFalling { get; set; }

    /// <summary>
    /// Also set by lane-change hops and jump-pad launches, not only by Jump.
    /// </summary>
    public bool IsJumping { get; set; }

    public bool IsRolling
    {
        get { return _isRolling; }
    }


    private bool AllowDoubleJump()
    {
        return IsDoubleJump && CanDoubleJump;
    }

    /// <summary>
    /// Launch speed that just reaches jumpHeight under Gravity. For h = 5 and g = 20, the result is
    /// sqrt(200), about 14.14. A negative height is logged, and Mathf.Sqrt then returns NaN.
    /// </summary>
    public float CalculateJumpVerticalSpeed(float jumpHeight)
    {
        if (jumpHeight < 0)
        {
            Debug.LogError("JumpHeight cannot be negative!", gameObject);
        }

        return Mathf.Sqrt(2f*jumpHeight*Gravity);
    }

    public float CalculateJumpVerticalSpeed()
    {
        return CalculateJumpVerticalSpeed(JumpHeight);
    }

    //eval your jump distance in advance
    public float JumpLength(float speed, float jumpHeight)
    {
        // Air time is 2v/g, multiplied by forward speed. For h = 8, g = 20 and speed 10: v is
        // about 17.89, air time is about 1.79 s, and the length is about 17.9 units. TouchJumpPad
        // uses this as the curve's z span.
        return speed*2*CalculateJumpVerticalSpeed(jumpHeight) / Gravity;
    }

    /// <summary>
    /// Landing is detected from isGrounded as left by the last Move. On landing, flags and speed
    /// are cleared and any cached jump fires.
    /// </summary>
    public void ApplyGravity()
    {
        if (_verticalSpeed < 0 && _controller.isGrounded)
        {
            IsJumping = false;
            IsFalling = false;
            _verticalSpeed = 0f;
            IsGrounded = true;
            CheckCacheJump();
        }

        // Gravity is subtracted even on the ground, so a grounded player keeps a small downward
        // step. That step presses into the floor and keeps isGrounded true on the next Move.
        _verticalSpeed -= Gravity*Time.deltaTime;

        if (!_controller.isGrounded && !IsFalling && _verticalSpeed < VerticalFallSpeedLimit && !_isRolling)
        {
            IsFalling = true;
        }
    }

    /// <summary>
    /// Builds one controller step. The x and z parts are corrections to absolute targets (lane x
    /// and _zOffset plus speed times time), not velocities, so drift is removed every step.
    /// </summary>
    public void MoveForward()
    {
        Vector3 pos = SelfTransform.position;
        float zOffsetNew = _zOffset + MoveSpeed * Time.deltaTime;
        switch (_currentState)
        {
            case PlayerStates.Idle:
            case PlayerStates.PlayerDead:
                break;
            case PlayerStates.Fly:
                // In flight the player climbs towards JetpackHeight by lerp and is then pinned
                // there, with vertical motion zeroed. The lerp gives the new height, and Move takes
                // the step to it.
                if (ExtraTransform.GetY(SelfTransform) < JetpackHeight)
                {
                    // Lerping from the current height toward JetpackHeight covers a fixed share of
                    // the remaining gap each step, so the climb slows as it nears the top.
                    _moveDelta.y = Mathf.Lerp(pos.y, JetpackHeight, _jetPackUpSpeed * Time.deltaTime) - pos.y;
                }
                else
                {
                    _moveDelta = Vector3.zero;
                    ExtraTransform.SetY(SelfTransform, JetpackHeight);
                }
                break;
            case PlayerStates.Running:
                _moveDelta = Vector3.zero;
                // The vertical step follows _verticalSpeed whenever it is downward or a jump or
                // hop is in progress.
                if (_verticalSpeed < 0 || IsJumping)
                {
                    _moveDelta = _verticalSpeed * Time.deltaTime * Vector3.up;
                }
                // The jump-pad curve replaces the gravity step. For ZStart 100, ZLength 18 and
                // zOffsetNew 109, it evaluates at 0.5, and y = curve(0.5) *
                // JumpHeightSuperSneakers + YStart. After ZEnd, vertical speed is zeroed so
                // gravity restarts from rest.
                if (IsJumping && _superSneakersJump != null)
                {
                    var v = _superSneakersJump.Value;
                    if (_zOffset < v.ZEnd)
                    {
                        var y = SuperSneakersJumpCurve.Evaluate((zOffsetNew - v.ZStart) / v.ZLength)
                            * JumpHeightSuperSneakers + v.YStart;
                        var relative = y - pos.y;
                        _moveDelta = Vector3.up * relative;
                    }
                    else
                    {
                        _superSneakersJump = null;
                        _verticalSpeed = 0;
                        _moveDelta = Vector3.zero;
                    }
                }
                break;
        }
        _moveDelta.x = _lanePosition - pos.x;
        _moveDelta.z = zOffsetNew - pos.z;
        _controller.Move(_moveDelta);
        if (SelfTransform.position.y < 0)
        {
            ExtraTransform.SetY(SelfTransform, 0); //防止有时候会掉下去
        }

        // Credits the planned forward step even if the controller was stopped short; _zOffset then
        // takes the actual z.
        SingletonObject<PlayerDataManager>.Instance.AddDistance(zOffsetNew - _zOffset);
        _zOffset = ExtraTransform.GetZ(SelfTransform);
    }

    /// <summary>
    /// These rotation helpers act on the animator object's transform, so only the model turns and
    /// the controller does not.
    /// </summary>
    public void SetCharacterModelLocalRotation(Quaternion rotation)
    {
        MAnimatorManager.transform.localRotation = rotation;
    }

    public Quaternion GetCharacterModelLocalRotation()
    {
        return MAnimatorManager.transform.localRotation;
    }

    public void ResetCharacterModelLocalRotation()
    {
        MAnimatorManager.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Called only from Jump once AllowDoubleJump holds. It relaunches with the full JumpHeight
    /// speed whatever the current vertical speed is.
    /// </summary>
    public void DoubleJump()
    {
        if (_isRolling)
        {
            EndRoll();
        }
        CanDoubleJump = false;
        IsJumping = true;
        IsFalling = false;
        IsGrounded = false;
        _verticalSpeed = CalculateJumpVerticalSpeed(JumpHeight);
        MAnimatorManager.SetState(PlayerAnimatorState.DoubleJump);
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Jump");
        _jumpAnimStartTime = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// Grounded: a normal jump, which arms the double jump when IsDoubleJump is set. Airborne: a
    /// double jump if armed, otherwise the swipe is cached while descending. A swipe made while
    /// rising without a double jump is dropped.
    /// </summary>
    public void Jump()
    {
        if (_controller.isGrounded)
        {
            if (_isRolling)
            {
                EndRoll();
            }
            if (IsDoubleJump)
            {
                CanDoubleJump = true;
            }

            IsJumping = true;
            IsFalling = false;
            IsGrounded = false;
            _verticalSpeed = CalculateJumpVerticalSpeed(JumpHeight);
            MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Jump");
            MAnimatorManager.SetState(PlayerAnimatorState.Jump);
            _jumpAnimStartTime = Time.timeSinceLevelLoad;
        }
        else if (AllowDoubleJump())
        {
            DoubleJump();
        }
        else if (_verticalSpeed < 0)
        {
            _isCacheJump = true;
        }
    }

    /// <summary>
    /// Jump runs before the flag is cleared, so it sees the grounded state set by ApplyGravity.
    /// </summary>
    public void CheckCacheJump()
    {
        if (IsGrounded && _isCacheJump)
        {
            Jump();
            _isCacheJump = false;
        }
    }

    /// <summary>
    /// Shrinks the capsule and sets a downward speed equal to the jump launch speed, so rolling in
    /// mid-air drives the player down fast. A pending cached jump is cancelled.
    /// </summary>
    public void Roll()
    {
        if (!IsRolling)
        {
            _isRolling = true;
            _isCacheJump = false;
            _controller.center = Vector3.up * _downHeightCenter;
            _controller.height = _downHeight;
            _verticalSpeed = -CalculateJumpVerticalSpeed(JumpHeight);
            MAnimatorManager.SetState(PlayerAnimatorState.Roll);
            MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Roll");
            _rollDuration = 0;
        }
    }

    /// <summary>
    /// With RollDuration 0.5 and a 0.02 s fixed step, the roll ends after about 25 to 26 steps.
    /// Stamping _lastChangeLaneTime restarts the 0.3 s window that lane-change hops check.
    /// </summary>
    public void UpdateRoll()
    {
        if (_isRolling)
        {
            _rollDuration += Time.deltaTime;

            if (_rollDuration > RollDuration)
            {
                MAnimatorManager.SetState(PlayerAnimatorState.Run);
                EndRoll();
                _lastChangeLaneTime = Time.timeSinceLevelLoad;
            }
        }
    }

    /// <summary>
    /// Restores the standing capsule. The downward Move of up to 2 units settles the taller capsule
    /// onto whatever is below.
    /// </summary>
    public void EndRoll()
    {
        if (_isRolling)
        {
            _isRolling = false;
            _controller.center = Vector3.up * _standingHeightCenter;
            _controller.height = _standingHeight;
            _controller.Move(Vector3.down * 2); //会有下落一帧
        }
    }

    private BaseWeapon _baseWeapon;

    public void ChangeWeapon(BaseWeapon baseWeapon)
    {
        _baseWeapon = baseWeapon;
    }

    public void UseAbility()
    {
        if (_baseWeapon)
        {
            _baseWeapon.UseWeapon();
        }
    }

    /// <summary>
    /// Obstacle hits are resolved in order: protection blink or Giant breaks the obstacle,
    /// SuperShield knocks it away, a Shield is used up, and otherwise a running player takes 1
    /// damage. Death-tagged hits always deal 10 damage, whatever power-up is active.
    /// </summary>
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.CompareTag("Obstacle"))
        {
            var obstacle = hit.gameObject.GetComponentInParent<Obstacle>();
            // A collider tagged Obstacle with no Obstacle parent is only logged and otherwise
            // ignored.
            if (obstacle == null)
            {
                Debug.Log(hit.gameObject.name);
                return;
            }

            if (_isProtected)
            {
                obstacle.DoBroken();
            }
            else if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.Giant))
            {
                obstacle.DoBroken();
            }
            else if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.SuperShield))
            {
                obstacle.CrashFly();
            }
            else if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.Shield))
            {
                MonoBehaviourSingleton<ItemPowerUpManager>.Instance.StopPowerUp(ItemType.Shield, false);
                obstacle.Recycle();
            }
            else if (IsInState(PlayerStates.Running))
            {
                obstacle.Recycle();
                SingletonObject<PlayerDataManager>.Instance.HurtPlayer(1, HitCause.FrontHit);
            }
        }
        else if (hit.gameObject.CompareTag("Death"))
        {
            SingletonObject<PlayerDataManager>.Instance.HurtPlayer(10, HitCause.FrontHit);
            var obstacle = hit.gameObject.GetComponentInParent<Obstacle>();
            if (null != obstacle)
            {
                obstacle.Recycle();
            }
        }
    }

    private int _groundLayer;
    public int GroundLayer { get { return _groundLayer; } }

    private void CheckLanding()
    {
        // Only ends the Jump animation early. It needs the player to be falling, ground within 0.5
        // units below, and the jump animation started over a second ago.
        if (IsFalling && Physics.Raycast(SelfTransform.position, Vector3.down, out _hit, 0.5f, _groundLayer))
        {
            if (MAnimatorManager.IsInState(PlayerAnimatorState.Jump) && Time.timeSinceLevelLoad - _jumpAnimStartTime > 1f)
            {
                MAnimatorManager.SetState(PlayerAnimatorState.Run);
            }
        }
    }

    /// <summary>
    /// Each step covers a fixed share of the remaining gap, and the last 0.01 is snapped. Going
    /// from 0 to 2 with fraction 0.1 leaves 2 * 0.9^n, so it finishes after 51 steps.
    /// </summary>
    private void PlayerLaneChanging()
    {
        if (!_isChangingLane)
        {
            return;
        }
        _lanePosition = Mathf.Lerp(_lanePosition, _targetLanePosition, _laneShiftSpeedValue);

        if (Mathf.Abs(_lanePosition - _targetLanePosition) < 0.01f)
        {
            _lanePosition = _targetLanePosition;
            _isChangingLane = false;
        }
    }

    public float GetLanePos(PlayerLane lane)
    {
        return ((int)lane) * _laneWidth;
    }

    /// <summary>
    /// The int cast truncates toward zero. With width 2, x = 1.9 and x = -1.5 both map to MidLane,
    /// and only |x| of 2 or more reaches a side lane.
    /// </summary>
    public PlayerLane GetLaneOfPos(float posx)
    {
        return (PlayerLane)(int)(posx / _laneWidth);
    }

    /// <summary>
    /// The accelerometer value is added per physics step without deltaTime, so the steering rate
    /// depends on the fixed step length.
    /// </summary>
    private void UpdateGiantX()
    {
        if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.Giant))
        {
            _lanePosition += MonoBehaviourSingleton<InputManager>.Instance.GetAccelerationX() * _giantSpeedX;
            _lanePosition = Mathf.Clamp(_lanePosition, _giantClampX.x, _giantClampX.y);
        }
    }

    public void Stumble()
    {
        MonoBehaviourSingleton<PlayerCamera>.Instance.Shacke();
    }

    /// <summary>
    /// When the left side is reported blocked, the player bumps half a lane and back. Damage is
    /// dealt only when ObstacleAtLeftSide is also set. Otherwise a normal lane change happens
    /// unless the player is dead.
    /// </summary>
    public void LeftSideMoving()
    {
        if (ObstacleCheck.CheckLeftSide())
        {
            ChangeWrongLane(_lanePosition - _laneWidth / 2f, PlayerAnimatorState.LeftTurn);
            if (ObstacleCheck.ObstacleAtLeftSide)
            {
                SingletonObject<PlayerDataManager>.Instance.HurtPlayer(1, HitCause.LeftHit);
            }
        }
        else if (!IsInState(PlayerStates.PlayerDead))
        {
            ChangeLeft();
        }
    }

    public void RightSideMoving()
    {
        if (ObstacleCheck.CheckRightSide())
        {
            ChangeWrongLane(_lanePosition + _laneWidth / 2f, PlayerAnimatorState.RightTurn);
            if (ObstacleCheck.ObstacleAtRightSide)
            {
                SingletonObject<PlayerDataManager>.Instance.HurtPlayer(1, HitCause.RightHit);
            }
        }
        else if (!IsInState(PlayerStates.PlayerDead))
        {
            ChangeRight();
        }
    }

    /// <summary>
    /// Moving left from the left lane does nothing; there is no sound and no animation.
    /// </summary>
    private void ChangeLeft()
    {
        switch (CurrentLane)
        {
            case PlayerLane.RightLane:
                ChangeLane(PlayerLane.MidLane,PlayerAnimatorState.LeftTurn);
                break;
            case PlayerLane.MidLane:
                ChangeLane(PlayerLane.LeftlLane,PlayerAnimatorState.LeftTurn);
                break;
            case PlayerLane.LeftlLane:
                break;
        }
    }

    private void ChangeRight()
    {
        switch (CurrentLane)
        {
            case PlayerLane.RightLane:
                break;
            case PlayerLane.MidLane:
                ChangeLane(PlayerLane.RightLane, PlayerAnimatorState.RightTurn);
                break;
            case PlayerLane.LeftlLane:
                ChangeLane(PlayerLane.MidLane, PlayerAnimatorState.RightTurn);
                break;
        }
    }

    /// <summary>
    /// CurrentLane is the logical lane and changes at once, while _lanePosition only gets there
    /// over later steps.
    /// </summary>
    [HideInInspector]
    public PlayerLane CurrentLane;
    [HideInInspector]
    public PlayerLane LastLane;
    private bool _isChangingLane = false;
    private float _lastChangeLaneTime = 0;

    /// <summary>
    /// The hop only happens on the ground, not rolling or already jumping. It also needs the turn
    /// animation not already playing, or more than 0.3 s since the last hop, so quick repeated
    /// swipes do not stack hops. The sound plays every time.
    /// </summary>
    private void ChangeLane(PlayerLane lane, PlayerAnimatorState state)
    {
        _isChangingLane = true;
        LastLane = CurrentLane;
        CurrentLane = lane;
        _targetLanePosition = GetLanePos(CurrentLane);
        _laneShiftSpeedValue = _laneShiftSpeed * PlayerAccelerate;

        if (IsGrounded && !IsRolling && !IsJumping)
        {
            if (!MAnimatorManager.IsInState(state) || Time.timeSinceLevelLoad - _lastChangeLaneTime > 0.3f)
            {
                _lastChangeLaneTime = Time.timeSinceLevelLoad;
                IsJumping = true;
                _verticalSpeed = CalculateJumpVerticalSpeed(_laneShiftHeight);
                MAnimatorManager.SetState(state);
            }
        }
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("ChangeLane");
    }

    private bool _isWrongChange = false;
    /// <summary>
    /// The flag blocks a second bump while one is running. The shift fraction is doubled so the
    /// bump is quicker than a lane change.
    /// </summary>
    private void ChangeWrongLane(float targetPos, PlayerAnimatorState state)
    {
        if (_isWrongChange)
            return;

        _isWrongChange = true;

        _laneShiftSpeedValue = _laneShiftSpeed * PlayerAccelerate * 2;

        if (IsGrounded && !IsRolling && !IsJumping)
        {
            if (!MAnimatorManager.IsInState(state) || Time.timeSinceLevelLoad - _lastChangeLaneTime > 0.3f)
            {
                _lastChangeLaneTime = Time.timeSinceLevelLoad;
                IsJumping = true;
                _verticalSpeed = CalculateJumpVerticalSpeed(_laneShiftHeight);
                MAnimatorManager.SetState(state);
            }
        }
        StartCoroutine(DoChangeWronglane(targetPos));
    }

    /// <summary>
    /// Moves out to the half-lane point, shakes the camera, then eases back to the current lane's
    /// center. It advances once per rendered frame and stops within 0.1 of each target without
    /// snapping.
    /// </summary>
    IEnumerator DoChangeWronglane(float targetPos)
    {
        _targetLanePosition = targetPos;
        for (; Mathf.Abs(_lanePosition - _targetLanePosition) > 0.1f; )
        {
            _lanePosition = Mathf.Lerp(_lanePosition, _targetLanePosition, _laneShiftSpeedValue);
            yield return null;
        }

        Stumble();
        _targetLanePosition = GetLanePos(CurrentLane);
        for (; Mathf.Abs(_lanePosition - _targetLanePosition) > 0.1f; )
        {
            _lanePosition = Mathf.Lerp(_lanePosition, _targetLanePosition, _laneShiftSpeedValue);
            yield return null;
        }
        _isWrongChange = false;
    }

    private void PlayPickUpSound()
    {
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("PickUp");
    }

    public void TouchCoins(int num)
    {
        MonoBehaviourSingleton<SoundController>.Instance.PlayCoinSound();
        ParticleController.PlayCollectCoin(num);
        SingletonObject<PlayerDataManager>.Instance.AddCoins(num, true);
    }

    public void PlayDoubleCoin()
    {
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UsePowerUp(ItemType.DoubleCoin);
    }

    public void PlayMagnet()
    {
        ParticleController.PlayMagnet();
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UsePowerUp(ItemType.Magnet);
    }

    public void PlayShield()
    {
        ParticleController.PlayShield();
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UsePowerUp(ItemType.Shield);
    }

    /// <summary>
    /// The SuperShield power-up type drives the super sprint, which also raises the speed and fires
    /// OnSuperSprintEvent.
    /// </summary>
    public void PlaySuperSprint()
    {
        ParticleController.PlaySuperSprint();
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UsePowerUp(ItemType.SuperShield);
        SetSpeed(_superSprintSpeed);
        if (OnSuperSprintEvent != null)
        {
            OnSuperSprintEvent();
        }
    }

    /// <summary>
    /// Cancels any lane change so UpdateGiantX alone moves x while Giant is active, then sets the
    /// giant speed and starts growing.
    /// </summary>
    public void PlayGiant()
    {
        if (_isRolling)
        {
            EndRoll();
        }
        MAnimatorManager.SetState(PlayerAnimatorState.Run);
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UsePowerUp(ItemType.Giant);
        _isChangingLane = false;
        SetSpeed(_giantMoveSpeed);
        StartCoroutine(ChangeScale(_giantScale * Vector3.one));
        if (OnGiantEvent != null)
        {
            OnGiantEvent();
        }
    }

    public void TouchDoubleCoin()
    {
        PlayPickUpSound();
        PlayDoubleCoin();
        MonoBehaviourSingleton<MissionManager>.Instance.CollectDoubleCoin(1);
    }

    public void TouchMagnet()
    {
        PlayPickUpSound();
        PlayMagnet();
        MonoBehaviourSingleton<SoundController>.Instance.PlayMagnetSound();
        MonoBehaviourSingleton<MissionManager>.Instance.CollectMagnet(1);
    }

    public void TouchShield()
    {
        PlayPickUpSound();
        PlayShield();
        MonoBehaviourSingleton<MissionManager>.Instance.CollectShield(1);
    }

    private void ReviveShield()
    {
        ParticleController.PlayShield();
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UsePowerUp(ItemType.Shield);
    }

    public void TouchAccelerator()
    {
        PlayPickUpSound();
        ParticleController.PlaySprint();
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Sprint");
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UsePowerUp(ItemType.Accelerator);
        MonoBehaviourSingleton<MissionManager>.Instance.CollectAccelerator(1);
        SetSpeed(_sprintSpeed);
        if (OnAcceleratorEvent != null)
        {
            OnAcceleratorEvent();
        }
    }

    /// <summary>
    /// Launches from anywhere, grounded or not. The z span comes from JumpLength at the current
    /// speed, and MoveForward takes y from the curve over that span rather than from
    /// _verticalSpeed.
    /// </summary>
    public void TouchJumpPad()
    {
        float length = JumpLength(MoveSpeed, JumpHeightSuperSneakers);
        _superSneakersJump = new SuperSneakersJump { ZStart = _zOffset, ZLength = length, ZEnd = _zOffset + length, YStart = SelfTransform.position.y };
        IsJumping = true;
        IsFalling = false;
        IsGrounded = false;
        _verticalSpeed = CalculateJumpVerticalSpeed(JumpHeightSuperSneakers);
        MAnimatorManager.SetState(PlayerAnimatorState.Jump);
    }

    public void TouchSuperShield()
    {
        PlayPickUpSound();
        MonoBehaviourSingleton<SoundController>.Instance.PlaySuperShieldsSound();
        MonoBehaviourSingleton<MissionManager>.Instance.CollectSuperShield(1);
        PlaySuperSprint();
    }


    /// <summary>
    /// Stops Giant and SuperShield before flying. The end z is speed times the jetpack value plus
    /// the current z; for example, 30 * 5 + 100 gives 250 when that value is 5.
    /// </summary>
    public void TouchJetpack()
    {
        if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.Giant))
        {
            MonoBehaviourSingleton<ItemPowerUpManager>.Instance.StopPowerUp(ItemType.Giant, true);
        }
        if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.SuperShield))
        {
            MonoBehaviourSingleton<ItemPowerUpManager>.Instance.StopPowerUp(ItemType.SuperShield, true);
        }
        PlayPickUpSound();
        _playerModelRefs.OnJetpackEvent();
        MonoBehaviourSingleton<SoundController>.Instance.PlayJetPackSound();
        SetState(PlayerStates.Fly);
        _playerJetPackEndPosZ = (_jetPackSpeed *SingletonObject<GeneralDataManager>.Instance.GetPowerUpLastTime(ItemType.Jetpack) ) + SelfTransform.position.z;
        if (_isRolling)
        {
            EndRoll();
        }
        IsGrounded = false;
        IsJumping = false;
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.UsePowerUp(ItemType.Jetpack);
        MonoBehaviourSingleton<MissionManager>.Instance.CollectJetpack(1);
        MonoBehaviourSingleton<WorldManager>.Instance.RecycleCoins();
        MAnimatorManager.SetState(PlayerAnimatorState.JetPackFly);
        SetSpeed(_jetPackSpeed);
        if (OnJetpackEvent != null)
        {
            OnJetpackEvent();
        }
    }

    public void TouchGiant()
    {
        PlayPickUpSound();
        MonoBehaviourSingleton<MissionManager>.Instance.CollectGiant(1);
        PlayGiant();
    }

    /// <summary>
    /// The lerp fraction is the share of time left, starting near 1 and falling toward 0, so the
    /// first frames make most of the change. The loop ends at the deadline without assigning the
    /// exact target scale.
    /// </summary>
    IEnumerator ChangeScale(Vector3 scale)
    {
        float time = Time.timeSinceLevelLoad + _giantScaleTime;
        while (Time.timeSinceLevelLoad < time)
        {
            SelfTransform.localScale = Vector3.Lerp(SelfTransform.localScale, scale, (time - Time.timeSinceLevelLoad) / _giantScaleTime);
            yield return null;
        }
    }

    /// <summary>
    /// With reset, only the scale is snapped back. Otherwise speed is restored and the player
    /// shrinks. The lane is chosen by truncating the current x, and x then eases to that lane's
    /// center before the protection blink starts.
    /// </summary>
    public void EndGiant(bool reset = false)
    {
        if (reset)
        {
            SelfTransform.localScale = Vector3.one;
            return;
        }
        SetSpeed(_CurrentSpeed);
        StartCoroutine(ChangeScale(Vector3.one));
        CurrentLane = GetLaneOfPos(_lanePosition);
        _targetLanePosition = GetLanePos(CurrentLane);
        _isChangingLane = true;

        Protected();

        if (EndGiantEvent != null)
        {
            EndGiantEvent();
        }
    }

    /// <summary>
    /// Does the flight-ending work only when actually flying; reset skips the return to running and
    /// the protection blink. The model's jetpack end event is sent in every case.
    /// </summary>
    public void EndJetpack(bool reset = false)
    {
        if (_currentState == PlayerStates.Fly)
        {
            if (!reset)
            {
                SetState(PlayerStates.Running);
                MAnimatorManager.SetState(PlayerAnimatorState.Run);
                if (!MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInSpecialSpeed())
                {
                    SetSpeed(_CurrentSpeed);
                }

                Protected();
            }
            MonoBehaviourSingleton<SoundController>.Instance.StopJetPackSound();

            if (EndJetpackEvent != null)
            {
                EndJetpackEvent();
            }
        }
        _playerModelRefs.EndJetpackEvent();
    }

    public void EndShield(bool reset = false)
    {
        ParticleController.StopShield();
        if (!reset)
        {
            Protected();
        }
    }

    /// <summary>
    /// The speed is restored only if no other special-speed power-up is still active.
    /// </summary>
    public void EndSuperShield(bool reset = false)
    {

        if (!reset)
        {
            if (!MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInSpecialSpeed())
            {
                SetSpeed(_CurrentSpeed);
            }
            Protected();
        }

        MonoBehaviourSingleton<SoundController>.Instance.StopSuperShieldSound();
        ParticleController.StopSuperSprint();
        if (EndSuperSprintEvent != null)
        {
            EndSuperSprintEvent();
        }
    }

    public void EndDoubleCoin(bool reset = false)
    {

    }

    public void EndMagnet(bool reset = false)
    {
        ParticleController.StopMagnet();
        MonoBehaviourSingleton<SoundController>.Instance.StopMagnetSound();
    }

    /// <summary>
    /// Like EndSuperShield, it restores _CurrentSpeed only when no special-speed power-up remains,
    /// but it gives no protection blink.
    /// </summary>
    public void EndAccelerator(bool reset = false)
    {
        ParticleController.StopSprint();
        if (!MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInSpecialSpeed())
        {
            SetSpeed(_CurrentSpeed);
        }
        if (EndAcceleratorEvent != null)
        {
            EndAcceleratorEvent();
        }
    }

    public void CollectWord(string wordName)
    {
        PlayPickUpSound();
        MonoBehaviourSingleton<WordsManager>.Instance.CollectWord(wordName);
    }

    /// <summary>
    /// _currentState is written before the switch, so Reset, when called from Idle, already sees
    /// Idle. Fly has no side effects here, dying ends only the magnet, and Win or Faild stop every
    /// power-up. Any other value throws.
    /// </summary>
    public void SetState(PlayerStates state)
    {
        _currentState = state;
        switch (state)
        {
            case PlayerStates.Idle:
                Reset();
                PlayerAndPetSkill.enabled = false;
                MAnimatorManager.SetState(PlayerAnimatorState.Idle);
                break;
            case PlayerStates.Running:
                MAnimatorManager.SetState(PlayerAnimatorState.Run);
                break;
            case PlayerStates.Fly:
                break;
            case PlayerStates.PlayerDead:
                if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.Magnet))
                {
                    MonoBehaviourSingleton<ItemPowerUpManager>.Instance.StopPowerUp(ItemType.Magnet, false);
                }
                break;
            case PlayerStates.Win:
                MonoBehaviourSingleton<ItemPowerUpManager>.Instance.StopAllPowerUp();
                MAnimatorManager.SetState(PlayerAnimatorState.Win);
                break;
            case PlayerStates.Faild:
                MonoBehaviourSingleton<ItemPowerUpManager>.Instance.StopAllPowerUp();
                MAnimatorManager.SetState(PlayerAnimatorState.Failed);
                break;
            default:
                throw new ArgumentOutOfRangeException("state", state, null);
        }
    }

    public bool IsInState(PlayerStates state)
    {
        return _currentState == state;
    }

    /// <summary>
    /// Disables input and starts the crash animation. CheckDead runs 2 s later to finish the death
    /// if DeathAnimEnd has not been called by then.
    /// </summary>
    public void PlayerDead(HitCause cause = HitCause.FrontHit)
    {
        MonoBehaviourSingleton<InputManager>.Instance.EnableInput = false;
        MonoBehaviourSingleton<GameUIController>.Instance.closeClick();
        SetState(PlayerStates.PlayerDead);
        MAnimatorManager.SetState(PlayerAnimatorState.CrashBack);
        Invoke("CheckDead", 2f);
        _isDeadAnimiEnd = false;
    }

    private void CheckDead()
    {
        if (!_isDeadAnimiEnd && IsInState(PlayerStates.PlayerDead))
        {
            DeathAnimEnd();
        }
    }

    /// <summary>
    /// The revive particles play first, and the player resumes running 0.3 s later.
    /// </summary>
    public void RevivePlayer()
    {
        MonoBehaviourSingleton<ParticleManager>.Instance.PlayReviveParticle(SelfTransform.position);
        Invoke("RevivePlayerDelay", 0.3f);
    }

    /// <summary>
    /// Resumes running and grants a Shield power-up so the player survives the first hit after
    /// reviving.
    /// </summary>
    public void RevivePlayerDelay()
    {
        SetState(PlayerStates.Running);
        SingletonObject<PlayerDataManager>.Instance.Revive();
        MAnimatorManager.PlayerAnimator.SetTrigger("Run");
        ReviveShield();
    }

    /// <summary>
    /// Hides the model for 0.15 s and shows it for 0.2 s, five times, giving about 1.75 s of
    /// protection.
    /// </summary>
    public void Protected()
    {
        _isProtected = true;
        StartCoroutine(DoProtect());
    }

    IEnumerator DoProtect()
    {
        for (int i = 0; i < 5; i++)
        {
            _playerModelRefs.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            _playerModelRefs.SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
        _isProtected = false;
    }

    public void Kill(AttackDamageType damageType)
    {
    }

    public void ReceiveMeleeHit(AttackDamageType damageType)
    {
    }

    public void Kill(Damage damage)
    {
        PlayerDead(HitCause.FrontHit);
    }

    public void TakeDamage(Damage damage)
    {
        Debug.Log("Player Take Damage:"+damage);
    }

    /// <summary>
    /// Damage applies only while alive and not in SuperShield.
    /// </summary>
    public bool CanTakeDamage()
    {
        return IsAlive() && !MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.SuperShield);
    }

    public bool IsAlive()
    {
        return _currentState != PlayerStates.PlayerDead;
    }

    public void ClearObstacle(float dis)
    {
        MonoBehaviourSingleton<WorldManager>.Instance.ClearObstacle(dis);
    }

    private bool _isDeadAnimiEnd = false;
    //自动复活警告死亡动作结束
    public void DeathAnimEnd()
    {
        _isDeadAnimiEnd = true;
        MonoBehaviourSingleton<GameUIController>.Instance.openClick();
        MonoBehaviourSingleton<GameController>.Instance.SetState(MonoBehaviourSingleton<GameController>.Instance.GameMode == RGameMode.Endless ? GameState.GameOver : GameState.LevelFailed);
    }

}
