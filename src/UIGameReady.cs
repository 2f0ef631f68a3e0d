/*
 * Shows a pre-game item offer built from the children of bg. On start every child is shown, then
 * each child whose PlayData item flag is set is hidden; if none remain visible, the game resumes
 * straight away. An item click either opens the pay panel, when ServerData.HavePieceBuyUI is set,
 * or calls Pay on PayControl.jaro. Continuing resumes the game, starts the tool cooldowns and
 * checks the super shield, then destroys this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Child.GameData;

public class UIGameReady : MonoBehaviourSingleton<UIGameReady> {
    Transform gameReadyTrans;
    Transform ButtonList;
	// Use this for initialization
	void Awake () {
        base.Awake();
        gameReadyTrans = transform;
	}
	void Start () {
        InitGameReady();
    }
    void InitGameReady()
    {
        ButtonList = transform.Find("bg");
        for (int i = 0; i < ButtonList.childCount; i++)
        {
            ButtonList.GetChild(i).gameObject.SetActive(true);
        }
        CheckButtonItem();
    }
    public void CheckButtonItem()
    {
        if (PlayData.SuperShiledLock) {
            ButtonList.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayData.LifeAddLock)
        {
            ButtonList.GetChild(1).gameObject.SetActive(false);
        }
        if (PlayData.DoubleScore)
        {
            ButtonList.GetChild(2).gameObject.SetActive(false);
        }
        int ButtonLength = 0;
        // The count uses activeInHierarchy, so if this panel itself is inactive, every child
        // counts as hidden and ContinueGame runs.
        for (int i = 0; i < ButtonList.childCount; i++)
        {
            if (ButtonList.GetChild(i).gameObject.activeInHierarchy)
            {
                ButtonLength++;
            }
        }
        // Zero means no child of bg is visible, so there is nothing to offer.
        if (ButtonLength == 0)
        {
            ContinueGame();
        }
    }
    public void OnClick(GameObject obj)
    {       
        switch (obj.name)
        {
            case "Button_1":
                // If the item's flag is already set, the click does nothing.
                if (!PlayData.SuperShiledLock) {
                    if (ServerData.HavePieceBuyUI)
                    {
                        MonoBehaviourSingleton<GameUIController>.Instance.ShowPayMoney(PAYUIID.PaySuperShiled);
                    }
                    else
                    {
                        PayControl.jaro.Call("Pay", "5512844", "013", 20);
                    }
                }
                break;
            case "Button_2":
                if (!PlayData.LifeAddLock)
                {
                    if (ServerData.HavePieceBuyUI)
                    {
                        MonoBehaviourSingleton<GameUIController>.Instance.ShowPayMoney(PAYUIID.PayLifeAdd);
                    }
                    else
                    {
                        PayControl.jaro.Call("Pay", "5512846", "015", 15);
                    }
                }
                break;
            case "Button_3":
                if (!PlayData.DoubleScore)
                {
                    if (ServerData.HavePieceBuyUI)
                    {
                        MonoBehaviourSingleton<GameUIController>.Instance.ShowPayMoney(PAYUIID.PayDoubleScore);
                    }
                    else
                    {
                        PayControl.jaro.Call("Pay", "5512845", "014", 15);
                    }
                }
                break;
            case "ContinueButton":
                
                ContinueGame();
                break;
        }
    }
    /// <summary>
    /// Order: hide, set GameResume, destroy (applied at frame end), then the cooldown and shield
    /// calls still run in this frame.
    /// </summary>
    void ContinueGame()
    {
        gameReadyTrans.gameObject.SetActive(false);
        MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameResume);
        CloseUI();
        MonoBehaviourSingleton<GameUIController>.Instance.initToolCd(true);
        MonoBehaviourSingleton<PlayerController>.Instance.CheckStartSuperShield();
    }
    void CloseUI()
    {
        Destroy(gameReadyTrans.gameObject);
    }
}
