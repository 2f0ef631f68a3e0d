using UnityEngine;

/// <summary>
/// The curved-track setting: while enabled it blends the curve offset toward the target that the
/// world pieces ask for, and hands the current offset to the track shader.
/// </summary>
public class CurverSetter : MonoBehaviour
{
    public Vector2 NormalCurve = Vector2.zero;
    public Vector2 CurrentCurve;

    Vector2 _targetCurve;
    float _changeSpeed = 1f;
    bool _curverEnabled;

    public void ChangeToNormalCurve()
    {
        _targetCurve = NormalCurve;
    }

    public void ChangePieceCurve(Vector2 offset, float speed)
    {
        _targetCurve = offset;
        _changeSpeed = speed;
    }

    public void SetCurverEnable(bool enable)
    {
        _curverEnabled = enable;
    }

    void Update()
    {
        if (!_curverEnabled)
        {
            return;
        }
        CurrentCurve = Vector3.MoveTowards(CurrentCurve, _targetCurve, _changeSpeed * Time.deltaTime);
        Shader.SetGlobalFloat("_CurveX", CurrentCurve.x);
        Shader.SetGlobalFloat("_CurveY", CurrentCurve.y);
    }
}
