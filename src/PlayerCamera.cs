using UnityEngine;

public class PlayerCamera : MonoBehaviourSingleton<PlayerCamera>
{
    public enum CamState
    {
        StartingCam,
        NormalCam,
        FlyModeCam,
        None
    }

    public Transform TargetTrans;

    public Vector3 Offset;
    public Vector3 HighSpeedOffset;
    public Vector3 FlyModeOffset;
    private Vector3 _cameraOffset;
    public float MaxHeight = 5f;
    public float ChangeSpeed = 10;
    public Vector3 TargetRotate = new Vector3(21.5f, 359, 0);
    public float RotateChangeSpeed = 1;

    private Vector3 _targetPos;
    private Transform _selfTransform;
    private float _cameraHeight;
    private PlayerController _playerController;

    // FOV
    [Space(5)] public float NormalFOV = 60;
    public float HighSpeedFOV = 70;
    private float _targetFOV = 60;
    public float BlendFOVSpeed = 2.0f;
    [Space(5)] [SerializeField] private GameObject SpeedLine;

    // State
    [Space(5)] public CamState CurrentCamState;

    private bool _isLerpFOV;
    private Camera _camera;
    private Vector3 _startPos;

    private CameraTransition cameraTransition;

    public void Awake()
    {
        base.Awake();

        cameraTransition = transform.GetComponent<CameraTransition>();
        if (!PlayData.CGTearch)
        {
            cameraTransition.SetTearchPosition();
        }
        _startPos = transform.position;
        _camera = GetComponent<Camera>();

    }



    public void SetCameraState(CamState camState)
    {
        CurrentCamState = camState;
        switch (camState)
        {
            case CamState.StartingCam:
                Reset();
                break;
            case CamState.NormalCam:
                break;
            case CamState.FlyModeCam:
                break;
            case CamState.None:
                break;
        }
    }
    private void Start()
    {
        _selfTransform = transform;
        _playerController = MonoBehaviourSingleton<PlayerController>.Instance;
        Reset();

        _playerController.OnJetpackEvent += () => {
            SetCameraState(CamState.FlyModeCam);
            SetHighSpeedFOV();
        };
        _playerController.EndJetpackEvent += () => {
            SetCameraState(CamState.NormalCam);
            SetNormalFOV();
        };

        _playerController.OnSprintEvent += SetHighSpeedFOV;
        _playerController.EndSprintEvent += SetNormalFOV;

        _playerController.OnSuperSprintEvent += SetHighSpeedFOV;
        _playerController.EndSuperSprintEvent += SetNormalFOV;

        _playerController.OnAcceleratorEvent += SetHighSpeedFOV;
        _playerController.EndAcceleratorEvent += SetNormalFOV;
    }

    // カメラを自機の位置にあわせ初期化
    public void Reset()
    {
        SpeedLine.SetActive(false);

        transform.position = _startPos;

        if (PlayData.CGTearch)
        {
            transform.rotation = Quaternion.identity;
        }

        _cameraOffset = Offset;

        // 再初期化のための変数をリセット
        // キャラクターが落下中にゲームオーバーになったとき、
        // カメラがなめらかに遷移することを防止するために必要
        _isLerpFOV = false;
        _camera.fieldOfView = NormalFOV;

        _targetPos.y = TargetTrans.position.y + _cameraOffset.y;
        if (!PlayData.CGTearch)
            _targetPos.x = transform.position.x;

        LateUpdate();
    }

    // Lateupdate
    private void LateUpdate()
    {
        // 距離をだんだん近づける
        UpdateFOV();

        float lerpRate = ChangeSpeed * Time.deltaTime;
        Vector3 playerPos = TargetTrans.position;

        switch (CurrentCamState)
        {
            case CamState.StartingCam:
                break;

            case CamState.NormalCam:
                // 通常カメラ
                if (_playerController.IsGrounded)
                {
                    _cameraHeight = playerPos.y + _cameraOffset.y;
                }
                float diff = _cameraHeight - playerPos.y;

                float minUpHeight = MaxHeight * 0.25f;
                if (diff > MaxHeight)
                {
                    _cameraHeight = playerPos.y + MaxHeight;
                    _targetPos.y = _cameraHeight;
                }
                else if (diff < minUpHeight)
                {
                    _cameraHeight = playerPos.y + minUpHeight;
                }

                if (PlayData.CGTearch)
                    _targetPos.x = Mathf.Lerp(_targetPos.x, playerPos.x + _cameraOffset.x, lerpRate);
                else
                    _targetPos.x = Mathf.Lerp(_targetPos.x, playerPos.x + _cameraOffset.x, lerpRate * 0.35f);

                _targetPos.y = Mathf.Lerp(_targetPos.y, _cameraHeight, lerpRate);
                _targetPos.z = Mathf.Lerp(_targetPos.z, playerPos.z + _cameraOffset.z, ChangeSpeed);
                _selfTransform.eulerAngles = Vector3.Lerp(_selfTransform.eulerAngles, TargetRotate, RotateChangeSpeed * Time.deltaTime);

                _selfTransform.position = _targetPos;


                if (_isCameraShaking)
                {
                    _timeSinceCameraShakeStart -= Time.smoothDeltaTime;
                    _cameraShakeMagnitude -= Time.smoothDeltaTime * _cameraShakeDamperRate;

                    if (_cameraShakeMagnitude <= 0.0f || _timeSinceCameraShakeStart > _cameraShakeDuration)
                    {
                        _isCameraShaking = false;
                    }
                    else
                    {
                        float shakeAmountX = Mathf.Sin(_timeSinceCameraShakeStart * 35.0f * _cameraShakeFrequencyMultiplier) * _cameraShakeMagnitude;
                        float shakeAmountY = Mathf.Sin(_timeSinceCameraShakeStart * 50.0f * _cameraShakeFrequencyMultiplier) * _cameraShakeMagnitude;
                        _selfTransform.Translate(shakeAmountX, shakeAmountY, 0);
                    }
                }
                break;

            case CamState.FlyModeCam:
                // Jetpackゲットカメラ
                _targetPos.x = Mathf.Lerp(_targetPos.x, playerPos.x + FlyModeOffset.x, lerpRate);
                _targetPos.y = Mathf.Lerp(_targetPos.y, playerPos.y + FlyModeOffset.y, lerpRate);
                _targetPos.z = Mathf.Lerp(_targetPos.z, playerPos.z + FlyModeOffset.z, ChangeSpeed);
                _selfTransform.position = _targetPos;
                break;
            default:
                break;
        }

    }

    private void UpdateFOV()
    {
        if (_isLerpFOV)
        {
            _camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, _targetFOV, BlendFOVSpeed * Time.deltaTime);
            if (Mathf.Abs(_targetFOV - _camera.fieldOfView) < 0.01f)
            {
                _isLerpFOV = false;
            }
        }
    }
    public void SetNormalFOV()
    {
        _isLerpFOV = true;
        _targetFOV = NormalFOV;

        _cameraOffset = Offset;

        SpeedLine.SetActive(false);
    }

    public void SetHighSpeedFOV()
    {
        _isLerpFOV = true;
        _targetFOV = HighSpeedFOV;

        _cameraOffset = HighSpeedOffset;
        SpeedLine.SetActive(true);
    }

    [Space(10)]
    public float ShackeTime = 1.0f;
    public float ShackeMagnitude = 0.15f;

    public float ShackeFrequency = 1.0f;
    public void Shacke()
    {
        Shake(ShackeMagnitude, ShackeTime, ShackeFrequency, 0.0f);
    }

    #region カメラシェイク
    private bool _isCameraShaking;
    private float _timeSinceCameraShakeStart;
    private float _cameraShakeDamperRate;
    private float _cameraShakeMagnitude;
    private float _cameraShakeDuration;
    private float _cameraShakeFrequencyMultiplier;
    #endregion

    public void Shake(float magnitude, float duration, float freqMult, float delay = 0f)
    {
        if (duration > 0f && magnitude > 0f)
        {
            if (delay > 0f)
            {
                return;
            }

            if (!_isCameraShaking)
            {
                _isCameraShaking = true;
            }
            _timeSinceCameraShakeStart = 0f;
            _cameraShakeDamperRate = magnitude / duration;
            _cameraShakeMagnitude = magnitude;
            _cameraShakeDuration = duration;
            _cameraShakeFrequencyMultiplier = freqMult;
        }
    }

#if UNITY_EDITOR
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(TargetTrans.position, 0.1f);
        Gizmos.DrawLine(transform.position, TargetTrans.position);
    }
#endif
}
