/*
 * Acts as the main scene's UI hub. On wake it initialises data; it then either shows the external
 * menu UI or, when PlayData.CGTearch is false, plays a scripted tutorial world. The static flags
 * are shared with other screens and record where a return to the menu should lead and what state
 * the run ended in. Entering play hides the external UI and destroys it later. Returning to the
 * menu rebuilds it from Resources with the UI camera attached. Tutorial steps advance through
 * callbacks, with TearchCount as the shared step counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Child.GameData;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UIControl : MonoBehaviourSingleton<UIControl>
{
    public Camera UiCamera;
    Transform trans;
    public static bool BackToMain = false;
    public Stack<GameObject> UIStack = new Stack<GameObject>();
    static public bool BackToTool;
    static public bool BackToPet = false;
    static public bool BackToHero = false;
    static public bool BackToMap=false;
    static public bool ISGameUI = false;
    static public bool ISEndGame = false;
    static public bool IsSuccess = false;
    static public bool ISMainLock = false;
    static public bool ISSelectBack = false;
    static public bool ISHeroSwitch = false;
    static public bool ISPetSwitch = false;
    static public bool ISToolSwitch = false;
    static public bool ISToMap = false;
    static public bool IsGoEndLess=false;
    static public int Back_Hero_Use=-1;
    static public bool Click_Buy = false;
    static public bool USEITEM = false;
    CameraTransition cameraMove;
    public Transform TearchWordParent;
    public Transform PlayerCameraTrans;
    Transform TearchWorld;
    int TearchCount = 1;

    void Awake()
    {
        base.Awake();
        trans = this.transform;
        GameObjectDo.ClearCache();
        // A sleepTimeout of -1 equals SleepTimeout.NeverSleep, which keeps the screen from
        // dimming.
        Screen.sleepTimeout = -1;
        MonoBehaviourSingleton<AdditionData>.Instance.initData();
        PlayData.InitData();
    }
    void Start()
    {
        Back_Hero_Use = PlayData.Hero_Use;
        HideGameUI();
        cameraMove = PlayerCameraTrans.GetComponent<CameraTransition>();
        if (PlayData.CGTearch)
        {
            ShowExternalUI();
        }
        else {
            cameraMove.SetTearchPosition();
            TearchGoToGame();
        }
        // These flags are static, so they keep their values across scene loads; they are reset
        // here each time this scene starts.
        IsSuccess = false;
        ISEndGame = false;
        Click_Buy = false;
        IsGoEndLess = false;
    }
    public void ResetBackData() {
        BackToPet = false;
        BackToTool = false;
        BackToMain = false;
        BackToMap = false;
        BackToHero = false;
    }
    public void GoToGame()
    {
        ISGameUI = true;
        HideExternalUI();
        MonoBehaviourSingleton<GameUIController>.Instance.InitGameUI();
        MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameStart);
    }
    void TearchGoToGame()
    {        
        ResetBackData();
        ISGameUI = true;
        MonoBehaviourSingleton<GameUIController>.Instance.InitGameUI();
        MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameIdle);  
        // The regular world piece is hidden while the tutorial world takes its place.
        MonoBehaviourSingleton<WorldManager>.Instance.CurrentPiece.gameObject.SetActive(false);
        TearchWorld = Instantiate(Resources.Load<GameObject>("World/StartingWorld2")).transform;
        if (TearchWorld != null)
        {
            TearchWorld.SetParent(TearchWordParent);
        }
        TearchWorld.Find("TeachAnim1").gameObject.SetActive(true);
        // step_1_1 calls back NextTearchStep, which moves the counter from 1 to 2.
        MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial("step_1_1", NextTearchStep);
    }
    void CloseTearchWorld()
    {
        Destroy(TearchWorld.gameObject);
    }
    void NextTearchStep()
    {
        TearchCount++;
        // Trace: at 2 it loads step_1_2 with WaitPet as the callback. WaitPet sets 3 and loads
        // step_1_3, whose callback makes 4 and loads step_1_4. That callback makes 5, which clears
        // the tutorial, enables the animator, starts the game and removes the tutorial world after
        // five seconds.
        switch (TearchCount)
        {
            //吃到宠物
            case 2:
                MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial("step_1_2", WaitPet);
                TearchWorld.Find("TeachAnim2").gameObject.SetActive(true);
                break;
            //吃到宠物回调
            case 3:
                break;
            case 4:
                MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial("step_1_4", NextTearchStep);
                break;
            case 5:
                MonoBehaviourSingleton<UITutorialManager>.Instance.Clear();
                MonoBehaviourSingleton<TearchAnimEvent>.Instance.TearchAnimator.enabled = true;
                Invoke("CloseTearchWorld", 5f);
                MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameStart);
                break;
        }
    }
    public void WaitPet()
    {
        // Acts only at step 2, so a repeated call does nothing.
        if (TearchCount == 2)
        {
            MonoBehaviourSingleton<UITutorialManager>.Instance.Clear();
            TearchCount = 3;
            MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial("step_1_3", NextTearchStep);
        }
    }
    public void HideGameUI()
    {
         MonoBehaviourSingleton<GameUIController>.Instance.ShowGameUI(false);
    }
    void HideExternalUI()
    {
        Transform ExternalUI=trans.Find("ExternalUI/BaseUIAnchor");
        ExternalUI.GetComponent<Canvas>().enabled = false;
        // Each child carries its own Canvas, which is disabled along with the anchor's.
        for (int i = 0; i < ExternalUI.childCount; i++)
        {
            ExternalUI.GetChild(i).GetComponent<Canvas>().enabled = false;
        }
        // The object is destroyed three seconds later, not at once; CloseExternalUI then also
        // starts the GameObjectDo.Clear coroutine.
        Invoke("CloseExternalUI", 3.0f);
    }
    void CloseExternalUI()
    {
        Destroy(trans.Find("ExternalUI").gameObject);
        StartCoroutine(GameObjectDo.Clear(0.5f));
    }
    public void GoToMain()
    {
        HideGameUI();
        ShowExternalUI();  
    }
    void ShowExternalUI()
    {
        cameraMove.StartPos();
        ISMainLock = true;
        ISGameUI = false;
        GameObject ExternalUI = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_ExternalUI),trans);
        // The new canvas is given UiCamera as its camera.
        ExternalUI.transform.Find("BaseUIAnchor").GetComponent<Canvas>().worldCamera = UiCamera;
    }
}
