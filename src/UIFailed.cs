/*
 * Presents the level-failed screen. On start it reports the failure and calls
 * GameController.ShowEnd(false). It then shows and credits the coins earned, plays the failure and
 * coin spine animations, shows a coin bonus percentage and picks one gift button to display.
 * Navigation clicks set UIControl's static return flags, flash a white screen, idle the game and
 * go to the main UI before destroying this screen. Gift clicks call Pay on PayControl.jaro. For
 * Gift_1 to Gift_4 the call is made only while UIControl.Click_Buy is false, and UIControl.Start
 * resets that flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIFailed : MonoBehaviourSingleton<UIFailed>
{
    Transform FailedUI;
    GameObject spine_CoinBonus;
    GameObject spine_Failed;
    void Awake()
    {
        FailedUI = transform;
    }
    void Start()
    {
        ShowFailedUI();
        UIControl.IsSuccess = false;
    }

    public void ShowFailedUI()
    {
        Statistics.FailedLevel("Level" + PlayData.Level_Use);
        MonoBehaviourSingleton<GameController>.Instance.ShowEnd(false);
        FailedUI.gameObject.SetActive(true);
        FailedUI.Find("CoinNum").GetComponent<Text>().text = PlayData.addCoin.ToString();
        spine_Failed = FailedUI.Find("spine_Failed").gameObject;
        SpineControler.PlaySpineAnimator(spine_Failed, 1f, "shibai_1_1", false);
        // The first clip plays once; 0.67 seconds later the looping shibai_1_2 clip replaces it.
        Invoke("PlaySpine_Failed", 0.67f);
        spine_CoinBonus = FailedUI.Find("spine_CoinBonus").gameObject;
        SpineControler.PlaySpineAnimator(spine_CoinBonus, 1f, "CoinBonus_1", false);
        // Coins earned this run are added to the saved total as soon as the screen opens.
        PlayData.UpdateCoinNum(PlayData.addCoin);

        // Bonus percent: a successScoreRate of 1.25 gives 25, plus the hero and pet coin
        // additions, so 25 + 5 + 3 = 33.
        float rate = (SingletonObject<PlayerDataManager>.Instance.successScoreRate - 1.0f) * 100+ PlayData.Hero_CoinAddition+ PlayData.Pet_CoinAddition;
        // Rounds to two decimals by formatting and parsing back; the later plain ToString drops
        // trailing zeros, so 33.50 shows as 33.5%.
        rate = float.Parse(rate.ToString("#0.00"));
        FailedUI.Find("CoinAdditionNum").GetComponent<Text>().text = rate.ToString() + "%";


        ShowButtonGift();
    }

    void PlaySpine_Failed()
    {
        SpineControler.PlaySpineAnimator(spine_Failed, 1f, "shibai_1_2",true);
    }
    public void OnClick(GameObject obj)
    {
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Click");
        switch (obj.name)
        {
            case "Back":
                // Back sets only BackToMain and clears ISEndGame; the other three buttons also set
                // their own BackTo flag for UIControl to read.
                UIControl.ISEndGame = false;
                UIControl.BackToMain = true;
                UIControl.Back_Hero_Use = PlayData.Hero_Use;
                MonoBehaviourSingleton<GameUIController>.Instance.ShowWhiteScreen(null);
                MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameIdle);
                MonoBehaviourSingleton<UIControl>.Instance.GoToMain();
                CloseUI();
                break;
            case "HeroButton":
                UIControl.BackToMain = true;
                UIControl.BackToHero = true;
                UIControl.Back_Hero_Use = PlayData.Hero_Use;
                MonoBehaviourSingleton<GameUIController>.Instance.ShowWhiteScreen(null);
                MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameIdle);
                MonoBehaviourSingleton<UIControl>.Instance.GoToMain();
                CloseUI();
                break;
            case "ToolButton":
                UIControl.BackToMain = true;
                UIControl.BackToTool = true;
                UIControl.Back_Hero_Use = PlayData.Hero_Use;
                MonoBehaviourSingleton<GameUIController>.Instance.ShowWhiteScreen(null);
                MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameIdle);
                MonoBehaviourSingleton<UIControl>.Instance.GoToMain();
                CloseUI();
                break;
            case "PetButton":
                UIControl.BackToMain = true;
                UIControl.BackToPet = true;
                UIControl.Back_Hero_Use = PlayData.Hero_Use;
                MonoBehaviourSingleton<GameUIController>.Instance.ShowWhiteScreen(null);
                MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameIdle);
                MonoBehaviourSingleton<UIControl>.Instance.GoToMain();
                CloseUI();
                break;
            case "Gift_1":
                // Click_Buy is set before the call, so further clicks on Gift_1 to Gift_4 send
                // nothing until it is reset.
                if (!UIControl.Click_Buy)
                {
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call("Pay", "5512841", "010", 1);
                }
                break;
            case "Gift_2":
                if (!UIControl.Click_Buy)
                {
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call("Pay", "5512850", "019", 29);
                }
                break;
            case "Gift_3":
                if (!UIControl.Click_Buy)
                {
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call("Pay", "5512842", "011", 12);
                }
                break;
            case "Gift_4":
                if (!UIControl.Click_Buy)
                {
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call("Pay", "5512832", "001", 10);
                }
                break;
            case "Gift_5":
                PayControl.jaro.Call("Pay", "5512857", "032", 29);
                break;
        }
    }
    public void ShowButtonGift()
    {
        Transform Button = FailedUI.Find("Button");
        // Only children 0 to 3 are hidden here; child 4 keeps its state unless it is shown below.
        for (int i = 0; i < 4; i++)
        {
            Button.GetChild(i).gameObject.SetActive(false);
        }
        // When all three gift flags are true, values 0–7 of 0–9 (80%) show child 4 and the rest
        // show child 3. Otherwise the first false flag among Gift1, Gift2 and Gift3 picks child 0,
        // 1 or 2.
        if (PlayData.Gift3&& PlayData.Gift2 && PlayData.Gift1)
        {
            int random = Random.Range(0, 10);            //计算下一个刷出来的关卡是几率最大的猫包、鱼包
            if (random < 8)
            {
                Button.GetChild(4).gameObject.SetActive(true);
                ServerData.Instance.CheckButton_Get(Button.GetChild(4));
            }
            else
            {
                Button.GetChild(3).gameObject.SetActive(true);
                ServerData.Instance.CheckButton_Get(Button.GetChild(3));
            }
        }
        else if (!PlayData.Gift1)
        {
            Button.GetChild(0).gameObject.SetActive(true);
            ServerData.Instance.CheckButton_Get(Button.GetChild(0));
        }
        else if (!PlayData.Gift2)
        {
            Button.GetChild(1).gameObject.SetActive(true);
            ServerData.Instance.CheckButton_Get(Button.GetChild(1));
        }
        else if (!PlayData.Gift3)
        {
            Button.GetChild(2).gameObject.SetActive(true);
            ServerData.Instance.CheckButton_Get(Button.GetChild(2));
        }
    }
    void CloseUI()
    {
        MonoBehaviourSingleton<GameUIController>.Instance.ShowCamera(false);
        Destroy(FailedUI.gameObject);
    }
}
