/*
 * Coin pickup that spins while visible and checks each frame whether the player has reached it.
 * Start runs its setup once per instance and subscribes to the start and end events of the
 * double-coin and magnet power-ups and to a child VisiableChecker, so power-up state and
 * visibility arrive as callbacks. Under a magnet the coin homes toward the player with a force
 * that shrinks with squared distance and is capped per frame. Collection is tested every third
 * frame and pays one or two coins. Reset re-applies any power-up already running when a pooled
 * coin is reused.
 */
using UnityEngine;

public class Coin : Item
{
    /// <summary>
    /// Set by the magnet callbacks and by Reset; while true, CheckTouchedPlayer tests the magnet
    /// range.
    /// </summary>
    [HideInInspector]
    public bool IsMagnetized;

    [SerializeField]
    private Transform _oneCoinTransform;

	[SerializeField] private GameObject _doubleCoinGameObject;

    [SerializeField]
    private Vector3 _rotationAxis = new Vector3(0,-1,0);//绕哪个轴旋转

	[SerializeField]
	private float rotateSpeed = 100f;

    /// <summary>
    /// 是否在双金币喜爱使用
    /// </summary>
    private static readonly Vector3 DoubleCoinPos = new Vector3(0.2f,0,0);

    /// <summary>
    /// Latches once the coin has entered magnet range, so it keeps homing even after leaving that
    /// range.
    /// </summary>
    private bool _isMagneted;

    private bool _isInit;

    /// <summary>
    /// Driven by the child VisiableChecker; Update does nothing while this is false.
    /// </summary>
    private bool _isVisiable = true;

    private void Start()
    {
        // The flag keeps the power-up and visibility handlers from being added twice.
        if (!_isInit)
        {
            _isInit = true;
            base.Start();
            PowerUpTimeListener buffListener = MonoBehaviourSingleton<ItemPowerUpManager>.Instance.GetListener((int)ItemType.DoubleCoin);
            buffListener.OnTimeStart += ActiveDoubleCoin;
            buffListener.OnTimeEnd += DisActiveDoubleCoin;
            buffListener = MonoBehaviourSingleton<ItemPowerUpManager>.Instance.GetListener((int)ItemType.Magnet);
            buffListener.OnTimeStart += ActiveMagnetized;
            buffListener.OnTimeEnd += DisActiveMagnetized;
            VisiableChecker checker = GetComponentInChildren<VisiableChecker>();
            checker.OnVisiable += OnVisiable;
            checker.OnInVisiable += OnDisVisiable;
        }
    }

    private void ActiveDoubleCoin()
    {
        _doubleCoinGameObject.SetActive(true);
        // Shifts the single coin sideways so it sits beside the second coin instead of overlapping
        // it.
        _oneCoinTransform.localPosition = DoubleCoinPos;
    }
    private void DisActiveDoubleCoin(bool reset)
    {
        _doubleCoinGameObject.SetActive(false);
        _oneCoinTransform.localPosition = Vector3.zero;
    }

    private void ActiveMagnetized()
    {
        IsMagnetized = true;
    }
    private void DisActiveMagnetized(bool reset)
    {
        IsMagnetized = false;
    }


    private void OnVisiable()
    {
        _isVisiable = true;
    }

    private void OnDisVisiable()
    {
        _isVisiable = false;
    }

    public void Update()
    {
        if (_isVisiable)
        {
            Rotate();
            CheckTouchedPlayer();   
        }
    }

    private void Rotate()
    {
        SelfTransform.Rotate(_rotationAxis, Time.deltaTime * rotateSpeed);
    }

    public override void CheckTouchedPlayer()
    {
        if (!enabled || GameController.Instance.IsGamePaused) return;

        if(_player.IsPlayerDead) return;

        if (!HasBeenCollected)
        {
            if (IsMagnetized)//道具 磁铁 使金币磁铁模式
            {
                //第一次跳进磁铁范围或者要移向player
                if (_isMagneted || IsMagnetToPlayer())
                {
                    // Aims at a point half a unit above the player's position.
                    Vector3 diff = _player.SelfTransform.position + Vector3.up / 2 - SelfTransform.position;
                    float dis = diff.sqrMagnitude;
                    diff.Normalize();

                    //处理距离远用力大，距离近用力小
                    float forceValue = (5 / dis) * _itemSetting.MagnetStrength * Time.deltaTime;
                    //处理距离太近力太大
                    float maxForce = _itemSetting.MagnetCoinVelocityMax*Time.deltaTime;
                    // Close to the player 5/dis grows without bound, so the step is clamped to
                    // MagnetCoinVelocityMax per second.
                    if (forceValue > maxForce)
                        forceValue = maxForce;

                    diff = diff * forceValue;
                    SelfTransform.Translate(diff, Space.World);
                    _isMagneted = true;
                }

            }

            //改为每3帧判断一次
            if (Time.frameCount % 3 == 0 && IsCloseToPlayer())
                TouchedPlayer();
        }
            
    }

    /// <summary>
    /// 是否在磁铁范围内
    /// </summary>
    /// <returns></returns>
    private bool IsMagnetToPlayer()
    {
        // Measures from the player's mid-height point and compares only the vertical and forward
        // gaps; the sideways x gap is not considered.
        Vector3 diff = (_player.SelfTransform.position + Vector3.up * _player.StandHeight / 2 - SelfTransform.position).GetAbs();
        return diff.z < _itemSetting.MagnetRangeRadius && diff.y < _itemSetting.MagnetRangeRadius;
    }

    protected override void TouchedPlayer()
    {
        base.TouchedPlayer();
        // Counts two coins while the double-coin child is active, otherwise one.
        MonoBehaviourSingleton<PlayerController>.Instance.TouchCoins(_doubleCoinGameObject.activeSelf?2:1);
    }

    /// <summary>
    /// A coin respawned during an active magnet or double coin starts magnetized or doubled,
    /// because the start event has already fired.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        _isMagneted = false;
        // The coin stays idle until its renderer reports visible again.
        _isVisiable = false;
        _doubleCoinGameObject.SetActive(false);
        if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.DoubleCoin))
            ActiveDoubleCoin();
        if (MonoBehaviourSingleton<ItemPowerUpManager>.Instance.IsInPowerUp(ItemType.Magnet))
        {
            IsMagnetized = true;
        }
    }
}
