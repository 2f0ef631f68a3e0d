/*
 * Methods named for stages of a teaching animation drive the player's Animator: start and step 1
 * play Idle, and step 1 also stops the teaching Animator. Step 2 plays Run, and the end
 * deactivates and destroys this object.
 */
using UnityEngine;
using Rallefen.Utils.Singleton;

public class TearchAnimEvent :MonoBehaviourSingleton<TearchAnimEvent>
{
    public Animator TearchAnimator;
    public Animator PlayerAnimator;

    public void OnAnimaStart()
    {
        PlayerAnimator.Play("Idle");
    }

    public void OnAnimaStep1()
    {
        PlayerAnimator.Play("Idle");
        TearchAnimator.enabled = false;
    }

    public void OnAnimaStep2()
    {
        PlayerAnimator.Play("Run");
    }

    public void OnAnimaEnd()
    {
        this.transform.gameObject.SetActive(false);
        Destroy(this.transform.gameObject);
    }

    public void OnTearcherPetStart()
    {

    }

    /// <summary>
    /// 宠物教学Boss走出提示字，技能图标显示
    /// </summary>
    public void OnPetStay()
    {
        UIControl.Instance.WaitPet();
    }
}
