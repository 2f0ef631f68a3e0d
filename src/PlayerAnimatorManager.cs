/*
 * Drives the player's Animator from a single current state. SetState records the previous state
 * and passes the new one to PlayAnim, which turns it into a trigger name through a table indexed
 * by the enum value. While the state is Idle, Update and OnIdleEnd write the "Idle" integer
 * parameter to choose idle variations. Going from Idle to Run sets that parameter to -1.
 */
using System;
using UnityEngine;

public class PlayerAnimatorManager : MonoBehaviour
{

    public Animator PlayerAnimator;

    float ChangeTime;

    public float AnimSpeed = 1;
    private float _runSpeed = 1;

    public PlayerAnimatorState CurrentState { get; private set; }

    PlayerAnimatorState _lastState = PlayerAnimatorState.Run;

    /// <summary>
    /// Indexed by casting PlayerAnimatorState to int, so entries must stay in the enum's order. The
    /// strings are Animator parameter names.
    /// </summary>
    readonly string[] _stateStrings =
    {
        "Idle",   //0
        "Run",  //1
        "Roll",  //2
        "Slide",  //3
        "Down", //4
        "Jump",     //5

        "CanDoubleJump", //6
        "PowerJump", //7

        "LeftTurn", //8
         "RightTurn",  //9
         "JetPackJump", //10
         "JetPackFly", //11
         "JetPackLand",//12
         "CrashBack",//13
         "Attack",//14
         "", //15
         "", //16
         "LookBack", //17

        "CrashFront",//18
        "Win",
        "Failed"
    };

    void Start()
    {
        if (PlayerAnimator == null)
            PlayerAnimator = this.GetComponent<Animator>();
    }

    public void SetState(PlayerAnimatorState state)
    {
        _lastState = CurrentState;
        CurrentState = state;
        switch (state)
        {
            case PlayerAnimatorState.Idle:
                PlayAnim(CurrentState);
                break;
            case PlayerAnimatorState.Run:
                // Run that follows Idle, or that starts while an idle variation above zero is
                // still set, writes -1 to the Idle integer before the Run trigger fires.
                if (_lastState == PlayerAnimatorState.Idle || PlayerAnimator.GetInteger(_stateStrings[(int)PlayerAnimatorState.Idle]) > 0)
                    PlayerAnimator.SetInteger(_stateStrings[(int)PlayerAnimatorState.Idle], -1);

                PlayAnim(CurrentState);
                break;
            default:
                PlayAnim(CurrentState);
                break;
        }

    }

    /// <summary>
    /// お、走りの再生速度変更
    /// </summary>
    public void SetAnimRunSpeed(float speed)
    {
        _runSpeed = speed;
        PlayerAnimator.SetFloat("RunSpeed", _runSpeed);
    }
    public void PlayAnim(PlayerAnimatorState state)
    {
        if (PlayerAnimator == null)
            return;

        // Clears a Run trigger that was set but not yet consumed, so it does not fire along with
        // the new trigger.
        PlayerAnimator.ResetTrigger(_stateStrings[(int)PlayerAnimatorState.Run]);
        switch (state)
        {
            case PlayerAnimatorState.Idle:
                PlayerAnimator.SetTrigger("IdleTrigger");
                // Random.Range with ints excludes the max, so Idle gets a value from 1 to 4.
                PlayerAnimator.SetInteger(_stateStrings[(int)state], UnityEngine.Random.Range(1, 5));
                break;
            case PlayerAnimatorState.Jump:
                // Appends 1 or 2, so the trigger is Jump1 or Jump2.
                PlayerAnimator.SetTrigger(_stateStrings[(int)state] + UnityEngine.Random.Range(1, 3));
                break;
            default:
                PlayerAnimator.SetTrigger(_stateStrings[(int)state]);
                break;
        }
    }

    public void OnIdleEnd()
    {
        if (IsInState(PlayerAnimatorState.Idle))
            CheckAnimator(0);
    }

    void Update()
    {
        if (IsInState(PlayerAnimatorState.Idle))
            if (Time.timeSinceLevelLoad - ChangeTime > 6)
            {
                ChangeTime = Time.timeSinceLevelLoad;
                CheckAnimator(UnityEngine.Random.Range(0, 5));
            }
    }

    public void CheckAnimator(int id)
    {
        PlayerAnimator.SetInteger("Idle", id);
    }

    public bool IsInState(PlayerAnimatorState state)
    {
        return CurrentState == state;
    }



}
