using System;
using UnityEngine;

public class InputManager : MonoBehaviourSingleton<InputManager>
{
    public event EventHandler<InputEventArgs> OnInputEvent;
	private Camera _gameCamera;
	private InputEventArgs _currentInputEventArgs;
	private Swipe _currentSwipe;
	private int _lastInputFrame;
	private InputEventArgs _previousInputEventArgs;

	[SerializeField]
	private SwipeInfo _swipeInfo;
	private bool _wasButtonClicked;

    private bool mouseDownStatus = false;
    private int mouseDownCount = 0;
    /// <summary>
    /// When false, touches are ignored entirely; taps and swipes are dropped.
    /// </summary>
    public bool EnableInput = true;
    /// <summary>
    /// 重力系统的灵敏度
    /// </summary>
    public float AccelControlSensitivity = 1f;


    private float _lastTime = 0;

	/// <summary>
	/// Starts at MinValue so the first tap is never read as a double tap.
	/// </summary>
	private float _lastTapTime = float.MinValue;

	private SwipeDir AnalyzeSwipe(Swipe nextSwipe)
	{
		Camera gameCamera = GameCamera;
		SwipeDir result = SwipeDir.None;
		if (gameCamera != null)
		{
			// Both ends are projected at depth 2, so DistanceMin is in world units at that depth.
			Vector3 startWorld = gameCamera.ScreenToWorldPoint(new Vector3(nextSwipe.start.x, nextSwipe.start.y, 2f));
			if (Vector3.Distance(gameCamera.ScreenToWorldPoint(new Vector3(nextSwipe.end.x, nextSwipe.end.y, 2f)), startWorld) < _swipeInfo.DistanceMin)
			{
    
				return SwipeDir.None;
			}
			Vector3 delta = nextSwipe.end - nextSwipe.start;
			// Starting at 0 means a zero delta yields None; on equal axes the earlier check (Up,
			// Down, Left) wins.
			float maxDot = 0f;
			float dot = Vector3.Dot(delta, Vector3.up);
			if (dot > maxDot)
			{
				maxDot = dot;
				result = SwipeDir.Up;
			}
			dot = Vector3.Dot(delta, Vector3.down);
			if (dot > maxDot)
			{
				maxDot = dot;
				result = SwipeDir.Down;
			}
			dot = Vector3.Dot(delta, Vector3.left);
			if (dot > maxDot)
			{
				maxDot = dot;
				result = SwipeDir.Left;
			}
			dot = Vector3.Dot(delta, Vector3.right);
			if (dot > maxDot)
			{
				result = SwipeDir.Right;
				maxDot = dot;
			}
		}
		return result;
	}

	private void ConvertSwipeToInputEventAndRaise(Swipe swipe, SwipeDir swipeDir)
	{
		InputType inputType = InputType.None;
		switch (swipeDir)
		{
            case SwipeDir.Up:
            inputType = InputType.SwipeUp;
            break;
            case SwipeDir.Down:
            inputType = InputType.SwipeDown;
                break;
            case SwipeDir.Left:
            inputType = InputType.SwipeLeft;
                break;
            case SwipeDir.Right:
            inputType = InputType.SwipeRight;
                break;
			default:
                Debug.LogError("swipeDir:" + swipeDir);
			break;

		}
		RaiseOnInputEvent(new InputEventArgs(inputType));
	}

	/// <summary>
	/// Also run from Update; the frame check stops the same frame being handled twice. Input is
	/// ignored while paused, as in Update.
	/// </summary>
	private void FixedUpdate()
	{
		if (MonoBehaviourSingleton<GameController>.Instance != null && MonoBehaviourSingleton<GameController>.Instance.IsGamePaused) return;
		HandleControls();
	}

	private void HandleControls()
	{
        if (!EnableInput || Time.frameCount == this._lastInputFrame)
        {
            return;
        }

        // Leave this check, in case the script component is disabled during the execution of this method by another script or tutorial class.
        _lastInputFrame = Time.frameCount;

        // Touch.
        if (Input.touchCount > 0)
        {
            // Only the first finger is read.
            Touch touch = Input.touches[0];

            // Swipe or Tap - finger down.
            if (touch.phase == TouchPhase.Began)
            {
                // First touch (swipe start).
                _currentSwipe = new Swipe { start = touch.position, startTime = Time.time };
            }

            // Swipe - finger moved, cancelled or finger up (swipe end).
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (_currentSwipe != null)
                {
                    _currentSwipe.endTime = Time.time;
                    _currentSwipe.end = touch.position;
                    SwipeDir swipeDir = AnalyzeSwipe(_currentSwipe);
                    if (swipeDir != SwipeDir.None)
                    {
                        // Swipe-ze!
                        ConvertSwipeToInputEventAndRaise(_currentSwipe, swipeDir);

                        // Cleared after a swipe so one stroke raises only one swipe and the
                        // release is not read as a tap.
                        _currentSwipe = null;
                    }
                }
            }

            // If there is still a _currentSwipe after all swipe checking and it is finger up, it was a tap.
            if (touch.phase == TouchPhase.Ended && _currentSwipe != null)
            {
                _currentSwipe.endTime = Time.time;
                _currentSwipe.end = touch.position;
                SwipeDir swipeDir = AnalyzeSwipe(_currentSwipe);
                if (swipeDir == SwipeDir.None)
                {
                    HandleTap();
                }
            }
        }
    }

	public float GetAccelerationX()
	{
		// Normalised, so the result is between -AccelControlSensitivity and +AccelControlSensitivity.
		return Input.acceleration.normalized.x * AccelControlSensitivity;
	}

	private bool HandleTap()
	{
		var wasDoubleTap = false;
		// Check if double-tap time tolerance has been reached (i.e. check if second tap was not too late).
		if (Time.time < _lastTapTime + _swipeInfo.DoubleTapDuration)
		{
			// FingerDoubleTap.
			if (!_wasButtonClicked)
			{
				// No need to create a new Swipe object, the _currentSwipe we finished off with will be enough.
				RaiseOnInputEvent(new InputEventArgs(InputType.FingerDoubleTap));
				wasDoubleTap = true;
			}
		}
		else
		{
			// FingerTap.
			if (!_wasButtonClicked)
			{
				// No need to create a new Swipe object, the _currentSwipe we finished off with will be enough.
				RaiseOnInputEvent(new InputEventArgs(InputType.FingerTap));
			}
		}
		_wasButtonClicked = false;
		// Every tap updates the time, so three quick taps give tap, double, double.
		_lastTapTime = Time.time;

		return wasDoubleTap;
	}

	private void RaiseOnInputEvent(InputEventArgs inputEventArgs)
	{
		_currentInputEventArgs = inputEventArgs;
		if (OnInputEvent != null)
		{
			OnInputEvent(this, _currentInputEventArgs);
		}
		_previousInputEventArgs = _currentInputEventArgs;
	}

	public void SendInputEvent(InputEventArgs inputEventArgs)
	{
		RaiseOnInputEvent(inputEventArgs);
	}

	protected void Start()
	{
		_currentInputEventArgs = new InputEventArgs(InputType.None, KeyCode.None);
		_previousInputEventArgs = new InputEventArgs(InputType.None, KeyCode.None);
	}

	protected void Update()
	{
        // While paused the pending swipe is dropped, so a stroke cannot span a pause.
        if (MonoBehaviourSingleton<GameController>.Instance!= null && MonoBehaviourSingleton<GameController>.Instance.IsGamePaused)
        {
            _currentSwipe = null;
            return;
        }

        HandleControls();
    }

	private Camera GameCamera
	{
		get
		{
			// Cached after the first lookup; with no MainCamera tag this throws.
			return _gameCamera ?? (_gameCamera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>());
		}
	}

	public InputEventArgs CurrentInputEventArgs
	{
		get
		{
			return _currentInputEventArgs;
		}
	}

	public InputEventArgs PreviousInputEventArgs
	{
		get
		{
			return _previousInputEventArgs;
		}
	}
}
