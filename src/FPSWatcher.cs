/*
 * Shows a draggable on-screen window with a smoothed frame rate and an accumulated play time.
 * Update counts frames and, once UpdateShowDeltaTime seconds of real time have passed, turns the
 * count into frames per second and picks a colour. It also adds frame time only while the game
 * state is GameStart or GameTutorial. OnGUI tints the window and draws both values.
 */
using UnityEngine;

public class FPSWatcher : MonoBehaviour
{
    public Rect StartRect = new Rect(10f, 10f, 100f, 100f);
    public bool UpdateColor = true;
    public bool AllowDrag = true;
    public float UpdateShowDeltaTime = 0.3f;

    private GUIStyle _style;
    private float _mLastUpdateShowTime;
    private int _mFrameUpdate;
    private float _mFps;

    private const int MbSize = 1048576;
    private Color _color = Color.white;

    private float _runTime;

    void Awake()
    {
    }

    private void Start()
    {
        _mLastUpdateShowTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        _mFrameUpdate++;
        if (Time.realtimeSinceStartup - _mLastUpdateShowTime >= UpdateShowDeltaTime)
        {
            // Real time is used, so the rate is unaffected by timeScale; for example, 9 frames
            // over 0.3 s gives 30 fps, which shows green.
            _mFps = _mFrameUpdate / (Time.realtimeSinceStartup - _mLastUpdateShowTime);
            _mFrameUpdate = 0;
            _mLastUpdateShowTime = Time.realtimeSinceStartup;
            // Green at 30 or above, yellow above 10, red at 10 or below.
            _color = (_mFps >= 30) ? Color.green : ((_mFps > 10) ? Color.yellow : Color.red);
        }

        if (GameController.Instance.CurrentState == GameState.GameStart||GameController.Instance.CurrentState==GameState.GameTutorial)
        {
            // Time.deltaTime is scaled, so this timer stops advancing while timeScale is 0.
            _runTime += Time.deltaTime;
        }
    }

    private void OnGUI()
    {
        // Built lazily because GUI.skin can only be read inside OnGUI.
        if (_style == null)
        {
            _style = new GUIStyle(GUI.skin.label)
            {
                normal = {textColor = Color.white},
                alignment = TextAnchor.MiddleCenter
            };
        }

        GUI.color = UpdateColor ? _color : Color.white;
        // GUI.Window returns the possibly dragged rectangle; storing it back keeps the new
        // position on the next frame.
        StartRect = GUI.Window(0, StartRect, ShowWindow, string.Empty);
    }

    void ShowWindow(int windowId)
    {
        // Each label is as tall as the window and vertically centred, so with height 100 the first
        // label spans y -23.3 to 76.7 and its text sits near y 26.7; the second sits near 66.7.
        GUI.Label(new Rect(0, 10 - StartRect.height / 3, StartRect.width, StartRect.height),
            "FPS: " + _mFps.ToString("f2"), _style);
        GUI.Label(new Rect(0, 50 - StartRect.height / 3, StartRect.width, StartRect.height),
            "Time: " + _runTime.ToString("f2"), _style);
        if (AllowDrag)
        {
            // A drag area covering the whole screen lets a press anywhere inside the window start
            // a drag.
            GUI.DragWindow(new Rect(0, 0, Screen.width, Screen.height));
        }
    }

}
