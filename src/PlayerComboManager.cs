/*
 * Keeps a combo count that drops to zero once ComboDelay seconds pass without AddCombo restarting
 * the timer.
 */
using UnityEngine;

public class PlayerComboManager : MonoBehaviourSingleton<PlayerComboManager>
{

    [HideInInspector] public int ComboNum = 0;

    private float _updateTime;

    public float ComboDelay = 3;
    public void Update()
    {
        UpdateCombo();
    }

    public void UpdateCombo()
    {
        _updateTime += Time.deltaTime;
        // The timer is not reset here, so ClearCombo runs every frame until AddCombo is called.
        if (_updateTime > ComboDelay)
        {
            ClearCombo();
        }
    }

    public void AddCombo()
    {

        _updateTime = 0;
    }

    public void ClearCombo()
    {
        ComboNum = 0;
    }


}
