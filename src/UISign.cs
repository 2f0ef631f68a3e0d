/*
 * Shows the daily sign-in popup on Start and rewards one press of its sign button.
 * PlayData.SignDay counts the days claimed in a seven-day cycle. ShowSignUI marks the first
 * SignDay day items, and a press advances the count, marks that day, grants its reward through
 * CheckSignGift and wraps the count back after day 7. The press then blocks input and chains
 * delayed Invoke calls: OutUI fades and shrinks the popup, and CloseSign destroys it and moves on
 * to ExternalTearchStep0_1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;
using System;

/// <summary>
/// 签到按钮
/// 附加礼物
/// </summary>
public class UISign : MonoBehaviourSingleton<UISign> {

    private Transform signTrans;
    private Transform DayList;

    private void Awake()
    {
        signTrans = transform;
    }
    // Use this for initialization
    void Start () {
        ShowSignUI();
	}

    public void OnClick(GameObject obj)
    {
        SoundController.Instance.PlaySoundFromName("Click");
        switch (obj.name)
        {
            // Order matters: the day item and the reward read the incremented SignDay, and the
            // wrap comes after them, so day 7 still pays out. E.g. SignDay 6 becomes 7, child 6 is
            // marked, the day-7 reward is given, then subtracting 7 leaves 0.
            case "SignButton":
                PlayData.UpdateSignDay(1);
                PlayData.UpdateSignTime(DateTime.Now);
                ShowSignItem(DayList.GetChild(PlayData.SignDay - 1));
                CheckSignGift();
                if (PlayData.SignDay == 7)
                {
                    PlayData.UpdateSignDay(-7);
                }
                // Turning off the raycaster blocks further clicks during the 0.5 s before OutUI
                // runs.
                signTrans.GetComponent<GraphicRaycaster>().enabled = false;
                Invoke("OutUI", 0.5f);
                break;
            default:
                break;
        }
    }

    private void OutUI()
    {
        signTrans.Find("back").GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        signTrans.Find("UI").DOScale(0, 0.2f);
        Invoke("CloseSign", 0.2f);
    }

    /// <summary>
    /// The reward depends on the day just reached; each branch shows its reward text through the
    /// TipPay call. Day 7 grants the hero stored at HeroLevel[3] (id 4) only if its level is 0 or
    /// below, otherwise 8888 coins and 50 diamonds. Any other value grants nothing, and the info
    /// display is still refreshed.
    /// </summary>
    private void CheckSignGift()
    {
        switch(PlayData.SignDay)
        {
            case 1:
                PlayData.UpdateCoinNum(1000);
                PayControl.jaro.Call("TipPay", new object[] { " 获得金币*1000 " });
                break;
            case 2:
                PlayData.UpdateToolNum(PlayData.ToolID.SuperShield, 3);
                PayControl.jaro.Call("TipPay", new object[] { " 获得无敌冲刺*3 "});
                break;
            case 3:
                PlayData.UpdateDiamond(25);
                PayControl.jaro.Call("TipPay", new object[] { " 获得钻石*25 "});
                break;
            case 4:
                PlayData.UpdateToolNum(PlayData.ToolID.Shield, 3);
                PayControl.jaro.Call("TipPay", new object[] { " 获得护盾*3 " });
                break;
            case 5:
                PlayData.UpdateCoinNum(2000);
                PayControl.jaro.Call("TipPay", new object[] { " 获得金币*2000 " });
                break;
            case 6:
                PlayData.UpdateToolNum(PlayData.ToolID.Magnet, 3);
                PayControl.jaro.Call("TipPay", new object[] { " 获得磁铁*3 " });
                break;
            case 7:
                if(PlayData.HeroLevel[3]<=0)
                {
                    PlayData.UpdateHeroLevel(4, 1);
                    PayControl.jaro.Call("TipPay", new object[] { " 获得航海家*1 " });
                }
                else
                {
                    PlayData.UpdateCoinNum(8888);
                    PlayData.UpdateDiamond(50);
                    PayControl.jaro.Call("TipPay", new object[] { " 获得钻石*50,金币*8888 " });
                }
                break;
        }
        ExternalUIController.Instance.CheckInfoShow();
    }

    private void ShowSignUI()
    {
        signTrans.Find("back").GetComponent<Image>().CrossFadeAlpha(0, 0.01f, true);
        signTrans.Find("UI").DOScale(1, 0.5f);
        signTrans.Find("back").GetComponent<Image>().CrossFadeAlpha(0.5f, 0.45f, true);
        DayList = signTrans.Find("UI/DayList");
        // Every day_off mark is cleared, then days already claimed are marked again, e.g. SignDay
        // 3 marks children 0 to 2, and 0 marks none.
        for(int i = 0;i<DayList.childCount;i++)
        {
            DayList.GetChild(i).Find("day_off").gameObject.SetActive(false);
            if(PlayData.SignDay>0&& i <= PlayData.SignDay - 1)
            {
                ShowSignItem(DayList.GetChild(i));
            }
        }
        // The day-7 item shows one of two reward versions, using the same HeroLevel[3] test as
        // CheckSignGift.
        DayList.Find("day7/Condition_1").gameObject.SetActive(PlayData.HeroLevel[3] <= 0);
        DayList.Find("day7/Condition_2").gameObject.SetActive(PlayData.HeroLevel[3] > 0);
    }

    private void ShowSignItem(Transform item)
    {
        item.Find("day_off").gameObject.SetActive(true);
    }

    private void CloseSign()
    {
        Destroy(signTrans.gameObject);
        StartCoroutine(GameObjectDo.Clear(0.5f));
        ExternalUIController.Instance.ExternalTearchStep0_1();
    }

    
}
