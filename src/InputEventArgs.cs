/*
 * Holds the input type and key of one event, timed on creation. Values are set only by the
 * constructors.
 */
using System;
using UnityEngine;

/// <summary>
/// Input event arguments.
/// </summary>
public class InputEventArgs : EventArgs
{
    private InputType _inputType;
    private KeyCode _keyCode;
    private float _timeStamp;

    public InputEventArgs(InputType inputType)
    {
        _inputType = inputType;
        _keyCode = KeyCode.None;
        // The time is taken from Time.timeSinceLevelLoad, so it counts from the last scene load;
        // the key defaults to None.
        _timeStamp = Time.timeSinceLevelLoad;
    }

    public InputEventArgs(InputType inputType, KeyCode keyCode)
    {
        _inputType = inputType;
        _keyCode = keyCode;
        _timeStamp = Time.timeSinceLevelLoad;
    }

    public override string ToString()
    {
        return string.Format("[InputEventArgs: InputType={0}, TimeStamp={1}, KeyCode={2}]", InputType, TimeStamp, KeyCode);
    }

    public InputType InputType
    {
        get
        {
            return _inputType;
        }
    }

    public KeyCode KeyCode
    {
        get
        {
            return _keyCode;
        }
    }

    public float TimeStamp
    {
        get
        {
            return _timeStamp;
        }
    }
}
