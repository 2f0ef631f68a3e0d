/*
 * Pop-up for buying one in-game tool. InitShow shows only the ToolList child for
 * GameUIController.useTool, and the Buy button starts a Pay call for that tool. EndUI animates the
 * pop-up out, refreshes tool counts, resumes the game, clears UIControl.Click_Buy, and destroys
 * the pop-up 0.4 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIToolBuy : MonoBehaviourSingleton<UIToolBuy> {
    Transform toolBuyTrans;
    Transform UI;
    Transform ToolList;


    void Awake(){
        toolBuyTrans = this.transform;
    }


    void Start(){
        InitShow();
    }


    public void InitShow(){
        UI = toolBuyTrans.Find("UI");
        ToolList = UI.Find("Tool/ToolList");

        ServerData.Instance.CheckButton_Get(UI.Find("Button"));

        // The fades pass ignoreTimeScale and the scale tween uses SetUpdate(true), so both run
        // independently of Time.timeScale.
        toolBuyTrans.Find("back").GetComponent<Image>().CrossFadeAlpha(0f , 0.01f , true);
        UI.DOScale(1f , 0.3f).SetUpdate(true);
        toolBuyTrans.Find("back").GetComponent<Image>().CrossFadeAlpha(0.7f , 0.35f , true);

        for(int i = 0 ; i < ToolList.childCount ; i++){
            ToolList.GetChild(i).gameObject.SetActive(false);
        }
        // Child order must follow the UseToolID values, because the enum is cast straight to a
        // child index.
        ToolList.GetChild((int)MonoBehaviourSingleton<GameUIController>.Instance.useTool).gameObject.SetActive(true);
    }

    public void EndUI(){
        toolBuyTrans.Find("back").GetComponent<Image>().CrossFadeAlpha(0f , 0.35f , true);
        UI.DOScale(0f , 0.35f).SetUpdate(true);
        MonoBehaviourSingleton<GameUIController>.Instance.RefreshToolNum();
        // The 0.4 s delay outlasts the 0.35 s fade and scale, so the object is destroyed only
        // after they finish.
        Invoke("DestroyUI" , 0.4f);
        MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameResume);
        // Releases the purchase guard set by Buy_Button, which allows the next purchase.
        UIControl.Click_Buy = false;
    }


    public void DestroyUI(){
        GameObject.Destroy(toolBuyTrans.gameObject);
    }

    public void OnClick(GameObject obj){
        switch(obj.name){
            case ("Close_Button") :
                EndUI();
                break;
            case ("Buy_Button") :
                if(!UIControl.Click_Buy){
                    UIControl.Click_Buy = true;
                    CheckPhoneBuy();
                }
                break;
        }
    }

    public void CheckPhoneBuy(){
        // Only SuperShield, Shield and Magent are handled. Any other tool makes no call, and
        // Click_Buy stays set until EndUI.
        switch(MonoBehaviourSingleton<GameUIController>.Instance.useTool){
            case GameUIController.UseToolID.SuperShield :
                PayControl.jaro.Call("Pay", "5512854","023", 3);
                break;
            case GameUIController.UseToolID.Shield :
                PayControl.jaro.Call("Pay", "5512855","024", 3);
                break;
            case GameUIController.UseToolID.Magent :
                PayControl.jaro.Call("Pay", "5512856","025", 3);
                break;
        }
    }
}
