/*
 * Runs the menus outside a match: the main hero screen, the hero, pet and tool selection screen,
 * and the level map. It also opens pop-up prefabs for settings, exit, sign-in, level start and
 * purchases. Panels shown through ShowUIControl are pushed onto UIStack, and going back pops the
 * top panel and shows the one beneath it again, so the main screen at the bottom must stay there.
 * Start hides every child of BaseUI, then uses PlayData and UIControl's return flags to pick the
 * first screen and any tutorial step or gift offer. Most buttons rely on transforms that
 * ShowMainUI and ShowMainInFo cache, so the main screen must have been shown before they are used.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;
using Spine.Unity;

/// <summary>
/// Derives from the project's MonoBehaviourSingleton, the same base through whose Instance the
/// other menu scripts here are reached.
/// </summary>
public class ExternalUIController : MonoBehaviourSingleton<ExternalUIController> {

    /// <summary>
    /// Parent of every menu panel. InitUIScene deactivates all of its children at start, and
    /// GoToEndLess hides it entirely before entering a match.
    /// </summary>
    public Transform BaseUI;

    /// <summary>
    /// ShowUIControl and HideUIControl switch on the panel's GameObject name, so these objects must
    /// be named exactly "MainUI", "MapUI" and "SelectUI".
    /// </summary>
    public RectTransform MainUI;
    public RectTransform SelectUI;
    public Transform MainInfoUI;
    /// <summary>
    /// Holds the selection markers, the level-up and lock buttons, and a gift button row. It is
    /// visible only together with the main screen.
    /// </summary>
    public Transform SelectButton;
    public Transform MapUI;
    /// <summary>
    /// These three counters are rewritten from PlayData by CheckInfoShow after every change of
    /// coins, diamonds or stamina.
    /// </summary>
    public Text StrengthNum;
    public Text CoinNum;
    public Text DiamondNum;

    /// <summary>
    /// Own transform, cached in Awake and used as the parent of every instantiated pop-up.
    /// </summary>
    private Transform externalTrans;

    /// <summary>
    /// Navigation history whose top is the visible panel. The Back button pops only while more than
    /// one entry remains. UIBack and CheckBackStack pop and peek without that check, so callers
    /// need at least two entries, because Stack.Peek throws InvalidOperationException on an empty
    /// stack.
    /// </summary>
    public Stack<GameObject> UIStack = new Stack<GameObject>();

    /// <summary>
    /// Set by each back path: NowShowUI is the panel just popped and hidden, and LastShowUI is the
    /// panel revealed under it.
    /// </summary>
    private GameObject LastShowUI;
    private GameObject NowShowUI;

    /// <summary>
    /// One-based number of the hero being previewed. It can differ from the saved PlayData.Hero_Use
    /// while the player browses heroes they do not own.
    /// </summary>
    [HideInInspector]
    public int Hero_Use;

    private int Pet_Use;

    /// <summary>
    /// Decides whether the arrow, level-up and lock buttons act on a hero, pet or tool. ShowMainUI
    /// resets it to HERO each time the main screen opens.
    /// </summary>
    public SelectID selectID;

    /// <summary>
    /// Stat panel under MainUI, found in ShowMainUI and filled by ShowHeroInFoItem.
    /// </summary>
    private Transform HeroInFo;

    /// <summary>
    /// These button transforms are looked up under SelectButton/Button in ShowMainUI and stay null
    /// until then.
    /// </summary>
    private Transform MaxLevelUpButton;
    private Transform LevelUpButton;

    private Transform SignHeroLockButton;
    private Transform LevelPetLockButton;

    private Transform LockButton;
    private Transform LevelMax;
    /// <summary>
    /// Cost text of the level-up button, rewritten by CheckLevelMoneyNum.
    /// </summary>
    private Text LevelUpMoney;

    /// <summary>
    /// Stamina countdown with "M" and "S" text children, found in ShowMainInFo.
    /// </summary>
    private Transform TimeShow;

    /// <summary>
    /// Mirrors whether the stamina countdown is currently displayed and running.
    /// </summary>
    public static  bool SHOW_TIME = false;

    /// <summary>
    /// SelectPoint is the marker that CheckSelectPoint moves onto one of BackPoint's children,
    /// which act as slots.
    /// </summary>
    private Transform SelectPoint;
    private Transform BackPoint;

    /// <summary>
    /// Swipe area on the main screen. DRAG is true while the pointer is over it, and only then does
    /// Update track press and release positions.
    /// </summary>
    private Transform DragButton;
    private bool DRAG;
    private Vector3 StartPosition;
    private Vector3 previousPosition;

    /// <summary>
    /// Movement between the last press and release seen while DRAG was set. OnDragEnd uses only the
    /// sign of its x component.
    /// </summary>
    private Vector3 offset;

    //主界面 信息
    private Transform Back_Button;
    /// <summary>
    /// Update opens the exit prompt on Escape or Home only while this button is visible, which
    /// CheckInFoBack_SetButton limits to the main screen.
    /// </summary>
    private Transform Set_Button;
    private Transform Buy_Strength;

    /// <summary>
    /// Player transform returned by GameController.GetPlayer in ShowMainUI. The upgrade particle
    /// effect plays at its position.
    /// </summary>
    public static Transform tempTrans = null;

    private static Dictionary<string, int> dj;

    /// <summary>
    /// Caches the transform before Start, because the pop-up helpers use it as a parent.
    /// </summary>
    void Awake() {
        externalTrans = transform;
    }

    void Start() {
        InitExternalUI();
    }

    /// <summary>
    /// Picks the first screen. Both branches push MainUI first, so the stack always has the main
    /// screen at its bottom before any other panel is opened.
    /// </summary>
    void InitExternalUI() {

        InitUIScene();
        // The hero being previewed starts from the value UIControl kept when the menus were left.
        Hero_Use = UIControl.Back_Hero_Use;

        // BackToMain is false on a fresh entry and true when returning from a match.
        if (!UIControl.BackToMain) {
            ShowUIControl (MainUI, false);
            // On a fresh entry the daily sign-in pop-up takes priority. The tutorial and gift
            // checks run only when no sign-in is due.
            if (PlayData.CheckShowSign (DateTime.Now)) {
                ShowSignUI ();
            } else {
                ExternalTearchStep0_1 ();
            }

        } else {
            ShowUIControl (MainUI, false);
            // Tutorial steps are checked in the order 1, 3, 4, and the first unfinished one wins.
            // A step whose goal is already met is marked finished without playing.
            if (!PlayData.TearcherStep [1]) {
                if (PlayData.HeroLevel [0] == 1) {
                    MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_2_1", LevelUpControl);
                } else {
                    PlayData.UpdateTearcherStep (1);
                }
            } else if (!PlayData.TearcherStep [3]) {
                // The pet tutorial first grants pet 1, by making it the pet in use with lock level
                // 1, so the following level-up steps have a pet to act on.
                if (PlayData.PetLockLevel [0] < 1) {
                    PlayData.UpdatePetUse (1);
                    PlayData.UpdatePetLockLevel (1, 1);
                    MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_4_1", SelectPetButton);
                } else {
                    PlayData.UpdateTearcherStep (3);
                }
            } else if (!PlayData.TearcherStep [4]) {
                if (!PlayData.HasUpgradedTool ()) {
                    MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_5_1", SelectToolButton);
                } else {
                    PlayData.UpdateTearcherStep (4);
                }
            } else {
                // With the tutorials done, UIControl's return flags decide whether the player
                // lands on the map, the tool tab, the pet tab or the main screen with a gift
                // offer.
                if (UIControl.BackToMap) {
                    HideUIControl (MainUI);
                    ShowUIControl (MapUI, false);
                    ShowSelectButton (false);
                    CheckInFoBack_SetButton (true);
                } else {
                    if (UIControl.BackToTool) {
                        ShowSelect ("Tool_Button");
                    } else {
                        if (UIControl.BackToPet) {
                            ShowSelect ("Pet_Button");
                            // Returning to the pet tab offers gift 3 only while it is not owned
                            // and the server gift number is nonzero.
                            if (!PlayData.Gift3) {
                                if (ServerData.EndToMain_GiftNum != 0) {
                                    ShowPayMoney (PAYUIID.PayUIGift3);
                                }
                            }
                        } else {
                            if (ServerData.EndToMain_GiftNum != 0) {
                                ShowGift_StartGame(ServerData.GoToMainUI_GiftNum);
                            }
                        }
                    }
                }
            }
        }
        // Clears the return flags after use so the next entry is not treated as a return.
        MonoBehaviourSingleton<UIControl>.Instance.ResetBackData ();
    }

    /// <summary>
    /// Runs the same tutorial chain as the return path for a fresh entry. Here the tool step plays
    /// while tool 0 is at level 1, and with all steps done the offer uses
    /// ServerData.GoToMainUI_GiftNum.
    /// </summary>
    public void ExternalTearchStep0_1() {

        if (!PlayData.TearcherStep [1]) {
            if (PlayData.HeroLevel [0] == 1) {
                MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_2_1", LevelUpControl);
            } else {
                PlayData.UpdateTearcherStep (1);
            }
        } else if (!PlayData.TearcherStep [3]) {
            if (PlayData.PetLockLevel [0] < 1) {
                PlayData.UpdatePetUse (1);
                PlayData.UpdatePetLockLevel (1, 1);
                MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_4_1", SelectPetButton);
            } else {
                PlayData.UpdateTearcherStep (3);
            }
        } else if (!PlayData.TearcherStep [4]) {
            if (PlayData.Tool_Level [0] == 1) {
                MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_5_1", SelectToolButton);
            } else {
                PlayData.UpdateTearcherStep (4);
            }
        } else {
            if (ServerData.GoToMainUI_GiftNum != 0) {
                ShowGift_StartGame (ServerData.GoToMainUI_GiftNum);
            }
        }
    }

    /// <summary>
    /// Offers the first unowned gift in an order set by giftNum, and gift 4 when the first three
    /// are owned. For example, giftNum 1 tries gifts 2, 3 and 1 in turn, giftNum 2 tries 3, 2 and
    /// 1, and giftNum 3 tries 1, 2 and 3. Gift 4 is not checked for ownership, and values outside 1
    /// to 4 show nothing.
    /// </summary>
    public void ShowGift_StartGame(int giftNum)
    {
        switch (giftNum) {
        case 1:
            if (!PlayData.Gift2) {
                ShowPayMoney (PAYUIID.PayUIGift2);
            } else {
                if (!PlayData.Gift3) {
                    ShowPayMoney (PAYUIID.PayUIGift3);
                } else {
                    if (!PlayData.Gift1) {
                        ShowPayMoney (PAYUIID.PayUIGift1);
                    } else {
                        ShowPayMoney (PAYUIID.PayUIGift4);
                    }
                }
            }
            break;
        case 2:
            if (!PlayData.Gift3) {
                ShowPayMoney (PAYUIID.PayUIGift3);
            } else {
                if (!PlayData.Gift2) {
                    ShowPayMoney (PAYUIID.PayUIGift2);
                } else {
                    if (!PlayData.Gift1) {
                        ShowPayMoney (PAYUIID.PayUIGift1);
                    } else {
                        ShowPayMoney (PAYUIID.PayUIGift4);
                    }
                }
            }
            break;
        case 3:
            if (!PlayData.Gift1) {
                ShowPayMoney (PAYUIID.PayUIGift1);
            } else {
                if (!PlayData.Gift2) {
                    ShowPayMoney (PAYUIID.PayUIGift2);
                } else {
                    if (!PlayData.Gift3) {
                        ShowPayMoney (PAYUIID.PayUIGift3);
                    } else { 
                        ShowPayMoney (PAYUIID.PayUIGift4);
                    }
                }
            }
            break;
        case 4:
            ShowPayMoney (PAYUIID.PayUIGift4);
            break;
        }
    }

    /// <summary>
    /// Callback of tutorial step_4_1. It opens the pet tab, then chains step_4_2, whose callback
    /// performs the level-up.
    /// </summary>
    void SelectPetButton() {

        ShowSelect ("Pet_Button");
        MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_4_2", LevelUpControl);
    }

    /// <summary>
    /// Callback of tutorial step_5_1, the tool counterpart of SelectPetButton, chaining step_5_2.
    /// </summary>
    void SelectToolButton() {

        ShowSelect ("Tool_Button");
        MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_5_2", LevelUpControl);
    }


    void ShowSelectButton(bool show) {
        SelectButton.gameObject.SetActive(show);
    }
		 
    /// <summary>
    /// Copies coins, stamina and diamonds from PlayData into the top bar texts.
    /// </summary>
    public void CheckInfoShow() {
        CoinNum.text = PlayData.CoinNum.ToString();
        StrengthNum.text = PlayData.Strength.ToString();
        DiamondNum.text = PlayData.Diamond.ToString();
    }

    /// <summary>
    /// Set_Button is cached by ShowMainInFo, which Start reaches through ShowMainUI, so the field
    /// is assigned before the first Update.
    /// </summary>
    void Update() {

        if (Set_Button.gameObject.activeInHierarchy) {
            if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)) {
                ShowExit ();
            }
        }

        // While the pointer is over the drag area, a press records the start and a release stores
        // the movement. For example, a press at x 600 and a release at x 400 give offset.x of
        // -200.
        if (DRAG) {

            if (Input.GetMouseButtonDown (0)) {
                StartPosition = Input.mousePosition;
                previousPosition = Input.mousePosition;

            }
            if (Input.GetMouseButtonUp (0)) {
                offset = Input.mousePosition - previousPosition;
                previousPosition = Input.mousePosition;
            }
        }
    }

    /// <summary>
    /// Before leaving the selection screen, UISelect saves the hero and pet choices, and both sides
    /// are resynced with the saved values. NowShowUI and LastShowUI must already have been set by a
    /// pop. Passing true to ShowUIControl keeps the revealed panel from being pushed again.
    /// </summary>
    public void SelectUIBack() {
        MonoBehaviourSingleton<UISelect>.Instance.SetHero_PetData();
        Hero_Use = PlayData.Hero_Use;
        MonoBehaviourSingleton<UISelect>.Instance.Pet_Use = PlayData.Pet_Use;
        HideUIControl (NowShowUI.transform);
        ShowUIControl (LastShowUI.transform, true);
    }


    /// <summary>
    /// Only pops and records the panels. Hiding and showing them is left to the caller.
    /// </summary>
    public void CheckBackStack() {

        NowShowUI = UIStack.Pop();
        LastShowUI = UIStack.Peek();
    }

    /// <summary>
    /// Switches the preview to the saved hero, then replaces the main screen with the map. The map
    /// panel is pushed so Back returns to the main screen.
    /// </summary>
    public void StartToMap() {
        Hero_Use = PlayData.Hero_Use;
        MonoBehaviourSingleton<GameController>.Instance.ChangePlayer(PlayData.Hero_Use);

        HideUIControl (MainUI);
        ShowSelectButton (false);
        ShowUIControl (MapUI, false);
        CheckInFoBack_SetButton (true);
    }

    /// <summary>
    /// Pops the top panel, hides it and shows the one below without pushing it again.
    /// </summary>
    public void UIBack() {

        NowShowUI = UIStack.Pop();
        LastShowUI = UIStack.Peek();
        HideUIControl(NowShowUI.transform);
        ShowUIControl(LastShowUI.transform, true);
    }

    /// <summary>
    /// Dispatches by the clicked object's name. The lock button either opens the local hero or pet
    /// purchase pop-up or, when ServerData.NonePieceBuyUI is false, hands the purchase to
    /// ServerData.
    /// </summary>
    public void OnClickLevel(GameObject obj) {
        switch (obj.name) {
        case "LockButton":
            ShowPayHeroPet ();
            if (selectID.Equals (SelectID.HERO)) {
                if (ServerData.NonePieceBuyUI) {
                    MonoBehaviourSingleton<PayUIHeroPet>.Instance.ShowPayHero (Hero_Use);
                } else {
                    ServerData.Instance.CheckNonePieceBuy_Hero (Hero_Use);
                }
            } else {
                if (ServerData.NonePieceBuyUI) {
                    MonoBehaviourSingleton<PayUIHeroPet>.Instance.ShowPayPet (MonoBehaviourSingleton<UISelect>.Instance.Pet_Use);
                } else {
                    ServerData.Instance.CheckNonePieceBuy_Pet(MonoBehaviourSingleton<UISelect>.Instance.Pet_Use);
                }
            }
            break;
        case "MaxLevelUp":
            ShowPayMaxLevel ();
            break;
        case "LevelUp":
            LevelUpControl();
            break;
        }
    }

    /// <summary>
    /// Levels up whichever item type the screen is showing, then advances any running tutorial. The
    /// tutorial advance happens whether or not the purchase went through.
    /// </summary>
    void LevelUpControl() {
        switch (selectID) {
        case SelectID.HERO:
            HeroLevelUp (Hero_Use);
            break;
        case SelectID.PET:
            MonoBehaviourSingleton<UISelect>.Instance.PetLevelUp (MonoBehaviourSingleton<UISelect>.Instance.Pet_Use);
            break;
        case SelectID.TOOL:
            MonoBehaviourSingleton<UISelect>.Instance.ToolLevelUp (MonoBehaviourSingleton<UISelect>.Instance.Tool_Use);
            break;
        }

        // During step 1 the next tutorial, step_2_2, targets the level-mode button. Steps 3 and 4
        // are simply marked finished, and the tutorial overlay is cleared.
        if (!PlayData.TearcherStep [1]) {
            MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_2_2", MainUI.Find ("Button/LevelModeButton").GetComponent<Button> ().onClick);
        } else if (!PlayData.TearcherStep [3]) {
            PlayData.UpdatePetUse (1);
            PlayData.UpdateTearcherStep (3);
            MonoBehaviourSingleton<UITutorialManager>.Instance.Clear ();
        } else if (!PlayData.TearcherStep [4]) {
            PlayData.UpdateTearcherStep (4);
            MonoBehaviourSingleton<UITutorialManager>.Instance.Clear ();
        }
    }

    /// <summary>
    /// Grants one hero level without spending coins or diamonds, then refreshes the panel and plays
    /// the upgrade effect. It relies on tempTrans being set by ShowMainUI.
    /// </summary>
    public void BuyHeroLevel() {
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName ("Upgrade");
        PlayData.UpdateHeroLevel (Hero_Use, 1);
        PlayData.UpdateHeroLife (Hero_Use);
        ShowHeroInFo ();
        MonoBehaviourSingleton<ParticleManager>.Instance.PlayUpgradeParticle (tempTrans.position);
    }

    /// <summary>
    /// UseID is turned into a zero-based index for the tables, but UpdateHeroLevel and
    /// UpdateHeroLife still take the one-based Hero_Use.
    /// </summary>
    void HeroLevelUp(int UseID) {

        // Hero_Use 2 becomes row 1 of HeroLevel and Hero_NeedMoney.
        UseID = UseID - 1;
        int money;
        // Levels below 3 cost coins, read from the row and the current level. For example, hero 2
        // at level 1 costs Hero_NeedMoney[1, 1]. If the coins are short, the coin shop opens
        // instead.
        if (PlayData.HeroLevel [UseID] < 3) {
            money = AdditionData.Hero_NeedMoney [UseID, PlayData.HeroLevel [UseID]];
            if (PlayData.CoinNum >= money) {
                MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName ("Upgrade");
                PlayData.UpdateCoinNum (-money);
                PlayData.UpdateHeroLevel (Hero_Use, 1);
                PlayData.UpdateHeroLife (Hero_Use);
                ShowHeroInFo ();
                CheckInfoShow ();
                MonoBehaviourSingleton<ParticleManager>.Instance.PlayUpgradeParticle (tempTrans.position);
            } else {
                ShowPayMoney (PAYUIID.PayUICoin);
            }
        } else {
            // Levels 3 and 5 are bought through the external Pay call instead of coins or
            // diamonds. UIControl.Click_Buy blocks repeat taps while it stays set.
            if (PlayData.HeroLevel [UseID] == 3) {
                if (!UIControl.Click_Buy) {
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call ("Pay", "5512851", "020", 3);
                }
            } else {
                if (PlayData.HeroLevel [UseID] == 5) {
                    if (!UIControl.Click_Buy) {
                        UIControl.Click_Buy = true;
                        PayControl.jaro.Call ("Pay", "5512852", "027", 5);
                    }
                } else {
                    // Other levels of 3 or above, that is 4 or above 5, cost diamonds from the
                    // same table. If the diamonds are short, the diamond shop opens instead.
                    money = AdditionData.Hero_NeedMoney [UseID, PlayData.HeroLevel [UseID]];
                    if (PlayData.Diamond >= money) {
                        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName ("Upgrade");
                        PlayData.UpdateDiamond (-money);
                        PlayData.UpdateHeroLevel (Hero_Use, 1);
                        PlayData.UpdateHeroLife (Hero_Use);
                        ShowHeroInFo ();
                        if (PlayData.HeroLevel [UseID] < PlayData.HeroMaxLevel) {
                            CheckLevelMoneyNum (selectID, Hero_Use);
                        }
                        CheckInfoShow ();
                        MonoBehaviourSingleton<ParticleManager>.Instance.PlayUpgradeParticle (tempTrans.position);
                    } else {
                        ShowPayMoney (PAYUIID.PayUIDiamond);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Heroes are numbered 1 to MaxHeroCount and the selection wraps around at both ends. The
    /// choice is saved as the hero in use only if that hero is owned, meaning its level is above
    /// 0. The preview switches either way.
    /// </summary>
    void HeroArrowSelectLeft()  {

        Hero_Use = Hero_Use - 1;
        if (Hero_Use <= 0) {
            Hero_Use = PlayData.MaxHeroCount;
        }
        if (PlayData.HeroLevel [Hero_Use - 1] > 0) {
            PlayData.UpdateHeroUse (Hero_Use);
        }
        MonoBehaviourSingleton<GameController>.Instance.ChangePlayer (Hero_Use);

        ShowHeroInFo();
    }

    /// <summary>
    /// Mirrors HeroArrowSelectLeft: after the last hero, numbered MaxHeroCount, it wraps to 1, and
    /// only an owned hero is saved as the one in use.
    /// </summary>
    void HeroArrowSelectRight() {

        Hero_Use = Hero_Use + 1;
        if (Hero_Use > PlayData.MaxHeroCount) {
            Hero_Use = 1;
        }
        if (PlayData.HeroLevel [Hero_Use - 1] > 0) {
            PlayData.UpdateHeroUse (Hero_Use);
        }
        MonoBehaviourSingleton<GameController>.Instance.ChangePlayer (Hero_Use);
        ShowHeroInFo();
    }

    /// <summary>
    /// Enters endless mode with the saved hero. It clears the navigation stack and hides all menus
    /// before UIControl.GoToGame, and then reports the level start to Statistics.
    /// </summary>
    public void GoToEndLess() {
        Hero_Use = PlayData.Hero_Use;
        StartCoroutine (GameObjectDo.Clear (0.5f));
        PlayData.gameMode = PlayData.GameMode.EndlessMode;
        UIStack.Clear();
        BaseUI.gameObject.SetActive(false);
        PlayData.UpdateHeroUse (Hero_Use);
        MonoBehaviourSingleton<UIControl>.Instance.GoToGame();
        Statistics.StartLevel ("Level_EndLess");
    }

    /// <summary>
    /// Shared click handler for the top bar, map buttons and gift buttons. It plays the click sound
    /// first, then dispatches on the object name, and unknown names are only logged.
    /// </summary>
    public void OnClick(GameObject obj) {
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName ("Click");
        switch (obj.name) {
        case "EndlessModeButton":
            //无尽模式
            if (PlayData.HeroLevel [Hero_Use - 1] > 0 || Hero_Use == 4) {
                GoToEndLess ();
            } else {
                UIControl.IsGoEndLess = true;
                ShowPayHeroPet ();
                MonoBehaviourSingleton<UISelect>.Instance.Hero_Use = Hero_Use;
                if (ServerData.NonePieceBuyUI) {
                    MonoBehaviourSingleton<PayUIHeroPet>.Instance.ShowPayHero (Hero_Use);
                } else {
                    ServerData.Instance.CheckNonePieceBuy_Hero (Hero_Use);
                }
            }
            break;
        case "LevelModeButton":
            //关卡模式
            if (PlayData.HeroLevel [Hero_Use - 1] > 0 || Hero_Use == 4) {
                // Level mode plays with the saved hero rather than the one previewed.
                Hero_Use = PlayData.Hero_Use;
                HideUIControl (MainUI);
                ShowSelectButton (false);
                ShowUIControl (MapUI, false);
                CheckInFoBack_SetButton (true);
            } else {
                UIControl.ISToMap = true;
                ShowPayHeroPet ();
                if (ServerData.NonePieceBuyUI) {
                    MonoBehaviourSingleton<PayUIHeroPet>.Instance.ShowPayHero (Hero_Use);
                } else {
                    ServerData.Instance.CheckNonePieceBuy_Hero (Hero_Use);
                }
            }
            break;
        // The arrows act on heroes here, and on pets or tools through UISelect, depending on
        // selectID.
        case "ArrowLeft":
            if (selectID.Equals (SelectID.HERO)) {
                HeroArrowSelectLeft ();
            } else {
                if (selectID.Equals (SelectID.PET)) {
                    MonoBehaviourSingleton<UISelect>.Instance.PetArrowSelect (true);
                } else {
                    MonoBehaviourSingleton<UISelect>.Instance.ToolArrowSelect (true);
                }
            }
            break;
        case "ArrowRight":
            if (selectID.Equals (SelectID.HERO)) {
                HeroArrowSelectRight ();
            } else {
                if (selectID.Equals (SelectID.PET)) {
                    MonoBehaviourSingleton<UISelect>.Instance.PetArrowSelect (false);
                } else {
                    MonoBehaviourSingleton<UISelect>.Instance.ToolArrowSelect (false);
                }
            }
            break;
        case "Pet_Button":
            ShowSelect (obj.name);
            break;
        case "Tool_Button":
            ShowSelect (obj.name);
            break;
        case "Set_Button":
            ShowSetUI ();
            break;
        case "Back_Button":
            // Back works only while a panel sits above the main screen. On the pet tab, leaving is
            // allowed only if the previewed pet is owned or is pet 1. Otherwise ISSelectBack is
            // set, the lock purchase opens, and the stack is left unchanged.
            if (UIStack.Count > 1) {
                NowShowUI = UIStack.Peek ();
                UIControl.ISSelectBack = false;
                if (NowShowUI.Equals (SelectUI.gameObject)) {
                    if (selectID.Equals (SelectID.PET)) {
                        if (PlayData.PetLockLevel [MonoBehaviourSingleton<UISelect>.Instance.Pet_Use - 1] > 0 || MonoBehaviourSingleton<UISelect>.Instance.Pet_Use == 1) {
                            NowShowUI = UIStack.Pop ();
                            LastShowUI = UIStack.Peek ();
                            SelectUIBack ();
                        } else {
                            UIControl.ISSelectBack = true;
                            OnClickLevel (LockButton.gameObject);
                        }
                    } else {
                        NowShowUI = UIStack.Pop ();
                        LastShowUI = UIStack.Peek ();
                        SelectUIBack ();
                    }
                } else {
                    // Any other panel is popped and hidden, and the one below it is shown again.
                    NowShowUI = UIStack.Pop ();
                    LastShowUI = UIStack.Peek ();
                    HideUIControl (NowShowUI.transform);
                    ShowUIControl (LastShowUI.transform, true);
                }
            }
            break;
        case "Buy_Coin":
            ShowPayMoney (PAYUIID.PayUICoin);
            break;
        case "Buy_Diamond":
            ShowPayMoney (PAYUIID.PayUIDiamond);
            break;
        case "Buy_Strength":
            // The stamina shop opens only while stamina is below its maximum.
            if (PlayData.Strength < PlayData.Strength_Max) {
                ShowPayMoney (PAYUIID.PayUIStrength);
            }
            break;
        case "GiftButton_1":
            ShowPayMoney (PAYUIID.PayUIGift1);
            break;
        case "GiftButton_2":
            ShowPayMoney (PAYUIID.PayUIGift2);
            break;
        case "GiftButton_3":
            ShowPayMoney (PAYUIID.PayUIGift3);
            break;
        case "GiftButton_4":
            ShowPayMoney (PAYUIID.PayUIGift4);
            break;
        default:
            Debug.Log (" UKnow Button Click");
            break;
        }
    }

    /// <summary>
    /// The level number is whatever follows the first five characters of the button name. For
    /// example, a name made of a five-character prefix followed by 12 gives level 12, and
    /// non-digits there make int.Parse throw. A negative star count means the level is locked, so a
    /// tap on it does nothing.
    /// </summary>
    public void OnClickGame(GameObject obj) {
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName ("Click");
        int level = int.Parse(obj.name.Substring(5));
        if (PlayData.Level_Star[level - 1] >= 0) {
            PlayData.Level_Use = level;
            ShowReadyUI ();
        }
    }

    /// <summary>
    /// Shows only MainUI and MapUI here. SelectUI is shown by UISelect.InitSelectUI. When back is
    /// false the target is pushed, even if its name was unknown and only logged.
    /// </summary>
    public void ShowUIControl(Transform target, bool back) {
        switch (target.name) {
        case "MainUI":
            ShowMainUI ();
            break;
        case "MapUI":
            ShowMapUI ();
            break;
        default:
            Debug.Log ("  UKnow UI Show ");
            break;
        }
        if (!back) {
            UIStack.Push(target.gameObject);
        }
    }

    /// <summary>
    /// Hides the named panel without touching the stack, so it can be paired with a separate pop or
    /// push.
    /// </summary>
    public void HideUIControl(Transform target) {
        switch (target.name) {
        case "MainUI":
            HideMainUI ();
            break;
        case "MapUI":
            HideMapUI ();
            break;
        case "SelectUI":
            HideSelectUI ();
            break;
        default:
            Debug.Log ("  UKnow UI Show ");
            break;
        }
    }

    /// <summary>
    /// Opens or switches the selection tab. It hides the main screen, shows Back and clears
    /// UIControl's switch flags first.
    /// </summary>
    public void ShowSelect(string name) {
        HideUIControl (MainUI);
        CheckInFoBack_SetButton (true);
        UIControl.ISHeroSwitch = false;
        UIControl.ISPetSwitch = false;
        UIControl.ISToolSwitch = false;
        // If SelectUI is not on top yet, it is initialised on the requested tab and pushed.
        // Otherwise it is already open, and only the tab changes.
        if (!UIStack.Peek ().Equals (SelectUI.gameObject)) {
            MonoBehaviourSingleton<UISelect>.Instance.InitSelectUI(name);
            UIStack.Push(SelectUI.gameObject);
        } else {
            // Switching to pets is always allowed. Switching to tools while already on tools does
            // nothing. Leaving an unowned hero (other than hero 4) or an unowned pet (other than
            // pet 1) sets ISToolSwitch and opens the lock purchase instead.
            if (name.Equals ("Pet_Button")) {
                MonoBehaviourSingleton<UISelect>.Instance.ShowSelectItem (name);
            } else {
                if (!selectID.Equals (SelectID.TOOL)) {
                    if (selectID.Equals (SelectID.HERO)) {
                        if (PlayData.HeroLevel [Hero_Use - 1] > 0 || Hero_Use == 4) {
                            MonoBehaviourSingleton<UISelect>.Instance.ShowSelectItem (name);
                        } else {
                            UIControl.ISToolSwitch = true;
                            OnClickLevel (LockButton.gameObject);
                        }
                    } else {
                        if (PlayData.PetLockLevel [MonoBehaviourSingleton<UISelect>.Instance.Pet_Use - 1] > 0 || MonoBehaviourSingleton<UISelect>.Instance.Pet_Use == 1) {
                            MonoBehaviourSingleton<UISelect>.Instance.ShowSelectItem (name);
                        } else {
                            UIControl.ISToolSwitch = true;
                            OnClickLevel (LockButton.gameObject);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the history and hides every panel, so only what InitExternalUI shows next is visible.
    /// </summary>
    void InitUIScene() {
        UIStack.Clear ();
        for (int i = 0; i < BaseUI.childCount; i++) {
            BaseUI.GetChild (i).gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Rebuilds the map each time it opens: button handlers, gift buttons, level stars, level
    /// animations, the scroll position, the stamina timer and the tutorial hook.
    /// </summary>
    void ShowMapUI() {
        MapUI.gameObject.SetActive(true);
        ShowStrengthData (true);

        Transform LevelList = MapUI.Find ("levelList/Viewport/Content");
        Transform MapButton = MapUI.Find ("Button");
        for (int i = 0; i < MapButton.childCount; i++) {
            Button MapButtonNow = MapButton.GetChild (i).GetComponent<Button> ();
            EventTriggerListener.Get(MapButtonNow.gameObject).onClick = OnClick;
        }
        CheckGiftButton (MapButton);

        int StarNum = 1;

        // Child 0 of the list content is skipped. Child i stands for level i, whose stars are at
        // Level_Star[i - 1].
        for (int i = 1; i < LevelList.childCount; i++) {
            Transform StarShow = LevelList.GetChild (i).Find ("StarGet");
            // All three stars are painted black first, then the earned ones white. For example, 2
            // stars give two white and one black. A negative count paints none white.
            CheckStarShow (StarShow, 3, Color.black);
            CheckStarShow (StarShow, PlayData.Level_Star [i - 1], Color.white);

            Transform Level_Spine = LevelList.GetChild (i).Find ("Spine");
            // The animation is named by the first three characters of the starting animation plus
            // a state suffix: 1 for a level with 0 stars, 2 for a starred level, and 3 for a
            // locked one. Only the 0-star state passes true to PlaySpineAnimator.
            string anim = Level_Spine.GetComponent<SkeletonGraphic>().startingAnimation.Substring(0, 3);
            string show;
            if (PlayData.Level_Star [i - 1] == 0) {
                show = anim + "1";
                // After the loop, StarNum is the last child index whose level has 0 stars, or 1 if
                // none has.
                StarNum = i;
                SpineControler.PlaySpineAnimator (Level_Spine.gameObject, 1f, show, true);
            } else if (PlayData.Level_Star [i - 1] < 0) {
                show = anim + "3";
                SpineControler.PlaySpineAnimator (Level_Spine.gameObject, 1f, show, false);
            } else {
                show = anim + "2";
                SpineControler.PlaySpineAnimator (Level_Spine.gameObject, 1f, show, false);
            }

            if (PlayData.Level_Star [i - 1] < 0) {
                // Locked levels stop receiving raycasts, so their animation cannot be clicked.
                Level_Spine.GetComponent<SkeletonGraphic>().raycastTarget = false;
            } else {
                Level_Spine.GetComponent<SkeletonGraphic>().raycastTarget = true;
            }
        }

        // Scrolls the list toward level StarNum, starting from y 5570. Up to 4 it stays at 5570.
        // From 5 to 14 it steps 140 per level, so 10 gives 4170. From 15 to 19 it steps 170, so 16
        // gives 2850. From 20 on it steps 200, capped at 28, so 20 gives 1570 and 28 or more gives
        // -30.
        Vector3 Now_position = new Vector3 (0, 5570, 0);
        float checkPosition = Now_position.y;
        if (StarNum > 4 && StarNum < 15) {
            checkPosition = Now_position.y - StarNum * 140;
        } else if (StarNum >= 15 && StarNum < 20) {
            checkPosition = Now_position.y - StarNum * 170;
        } else if (StarNum >= 20) {
            if (StarNum >= 28) {
                StarNum = 28;
            }
            checkPosition = Now_position.y - StarNum * 200;
        }

        LevelList.localPosition = new Vector3 (Now_position.x, checkPosition, Now_position.z);
        MapUI.GetComponent<GraphicRaycaster> ().enabled = true;

        // The countdown starts at once and repeats every second while stamina is below maximum.
        // CheckStrengthTime cancels it when stamina is full.
        if (PlayData.Strength < PlayData.Strength_Max) {
            TimeShow.gameObject.SetActive (true);
            SHOW_TIME = true;
            InvokeRepeating ("CheckStrengthTime", 0f, 1f);
        } else {
            TimeShow.gameObject.SetActive (false);
            SHOW_TIME = false;
        }

        // Tutorial step_2_3 points at the click handler of list child 2.
        if (!PlayData.TearcherStep [1]) {
            MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial ("step_2_3", LevelList.GetChild (2).GetComponent<Button> ().onClick);
        }
    }

    void HideMapUI() {
        MapUI.gameObject.SetActive (false);
    }

    /// <summary>
    /// Colours the first count star images. A count of 0 or less changes nothing, and a count
    /// larger than the child count throws.
    /// </summary>
    void CheckStarShow(Transform target, int count, Color show) {

        for (int k = 0; k < count; k++) {
            target.GetChild (k).GetComponent<Image>().color = show;
        }
    }

    /// <summary>
    /// The order matters. ShowMainInFo caches the top bar buttons, and the button lookups below
    /// must run before ShowHeroInFo and CheckLevelMoneyNum use them.
    /// </summary>
    void ShowMainUI() {

        UIControl.ISMainLock = true;
        ShowMainInFo ();

        MainUI.gameObject.SetActive(true);

        // The "off" overlay stays visible until Level_Star[2] is above 0.
        MainUI.Find ("Button/off").gameObject.SetActive (PlayData.Level_Star [2] <= 0);

        selectID = SelectID.HERO;
        HeroInFo = MainUI.Find ("HeroInfo");

        DragButton = MainUI.Find ("DragButton");
        InitDragButton ();

        CheckInfoShow ();

        SelectPoint = SelectButton.Find ("SelectPoint");
        BackPoint = SelectButton.Find ("BackPoint");

        HeroShowSelectPoint ();

        Transform LevelButton = SelectButton.Find ("Button");


        MaxLevelUpButton = LevelButton.Find ("MaxLevelUp");
        LevelUpButton = LevelButton.Find ("LevelUp");
        LevelUpMoney = LevelUpButton.Find ("Num").GetComponent<Text> ();
        LockButton = LevelButton.Find ("LockButton");
        SignHeroLockButton = LevelButton.Find ("SignHeroLockButton");
        LevelPetLockButton = LevelButton.Find ("LevelPetLockButton");
        LevelMax = LevelButton.Find ("LevelMax");
        ShowSelectButton (true);

        ShowHeroInFo ();

        // Fills tempTrans, the position where upgrade particles play.
        MonoBehaviourSingleton<GameController>.Instance.GetPlayer(Hero_Use, out tempTrans);

        CheckGiftButton (SelectButton.Find ("Button"));
    }

    /// <summary>
    /// id is zero-based, so hero 3 moves the marker onto slot child 2.
    /// </summary>
    public void CheckSelectPoint(int id) {
        SelectPoint.position = BackPoint.GetChild (id).position;
    }

    /// <summary>
    /// Heroes use every slot.
    /// </summary>
    void HeroShowSelectPoint() {
        for (int i = 0; i < BackPoint.childCount; i++) {
            BackPoint.GetChild (i).gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Pets use slots 2 through MaxPetCount + 1. For example, a MaxPetCount of 3 shows children 2,
    /// 3 and 4.
    /// </summary>
    public void PetSelectPoint() {
        for (int i = 0; i < BackPoint.childCount; i++) {
            BackPoint.GetChild (i).gameObject.SetActive (false);
        }
        for (int i = 2; i < PlayData.MaxPetCount + 2; i++) {
            BackPoint.GetChild (i).gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Tools use every slot except children 6 and 7.
    /// </summary>
    public void ToolSelectPoint() {
        for (int i = 0; i < BackPoint.childCount; i++) {
            BackPoint.GetChild (i).gameObject.SetActive (true);
        }
        BackPoint.GetChild (6).gameObject.SetActive (false);
        BackPoint.GetChild (7).gameObject.SetActive (false);
    }

    public void CheckLevelMax(bool show) {
        LevelMax.gameObject.SetActive (show);
    }

    /// <summary>
    /// Refreshes the previewed hero's panel. The marker, cost label, level-up buttons, lock button
    /// and max badge are all derived from its level. Level 0 shows only the lock, a level between 1
    /// and below the maximum shows the level-up buttons, and the maximum level shows only the
    /// badge.
    /// </summary>
    public void ShowHeroInFo() {
        ShowHeroInFoItem (HeroInFo, Hero_Use);
        CheckSelectPoint(Hero_Use - 1);

        if (PlayData.HeroLevel [Hero_Use - 1] < PlayData.HeroMaxLevel) {
            CheckLevelMoneyNum (selectID, Hero_Use);
        }
        ShowLevelUpButton (PlayData.HeroLevel [Hero_Use - 1] >= 1
            && PlayData.HeroLevel [Hero_Use - 1] < PlayData.HeroMaxLevel);

        ShowLockButton (!(PlayData.HeroLevel [Hero_Use - 1] >= 1));
        CheckLevelMax (PlayData.HeroLevel [Hero_Use - 1] >= PlayData.HeroMaxLevel);
    }

    /// <summary>
    /// When show is true, exactly one lock variant is visible: SignHeroLockButton for hero 4 on the
    /// hero tab, LevelPetLockButton for pet 1 on the pet tab, and LockButton otherwise. When false,
    /// all three are hidden.
    /// </summary>
    public void ShowLockButton(bool show) {

        if (!show) {
            LockButton.gameObject.SetActive (false);
            SignHeroLockButton.gameObject.SetActive (false);
            LevelPetLockButton.gameObject.SetActive (false);
        } else {
            if (selectID.Equals (SelectID.HERO) && Hero_Use == 4) {
                SignHeroLockButton.gameObject.SetActive (true);
                LockButton.gameObject.SetActive (false);
                LevelPetLockButton.gameObject.SetActive (false);
            } else {
                if (selectID.Equals (SelectID.PET) && MonoBehaviourSingleton<UISelect>.Instance.Pet_Use == 1) {
                    LevelPetLockButton.gameObject.SetActive (true);
                    LockButton.gameObject.SetActive (false);
                    SignHeroLockButton.gameObject.SetActive (false);
                } else {
                    LockButton.gameObject.SetActive (true);
                    SignHeroLockButton.gameObject.SetActive (false);
                    LevelPetLockButton.gameObject.SetActive (false);
                }
            }
        }
    }

    /// <summary>
    /// The normal and maximum level-up buttons are always shown or hidden together.
    /// </summary>
    public void ShowLevelUpButton(bool show) {
        LevelUpButton.gameObject.SetActive (show);
        MaxLevelUpButton.gameObject.SetActive (show);
    }

    /// <summary>
    /// Hides every child except the first, then turns on the price parts for the selected item.
    /// UseID is made zero-based for the tables.
    /// </summary>
    public void CheckLevelMoneyNum(SelectID ID, int UseID) {
        UseID = UseID - 1;
        for (int i = 1; i < LevelUpButton.childCount; i++) {
            LevelUpButton.GetChild (i).gameObject.SetActive (false);
        }
        switch (ID) {
        case SelectID.HERO:
            // A hero at level 3 or 5 shows only its icon and no number, matching the external Pay
            // path in HeroLevelUp.
            if (PlayData.HeroLevel [UseID] == 3) {
                LevelUpButton.Find ("icon_3").gameObject.SetActive (true);
            } else {
                if (PlayData.HeroLevel [UseID] == 5) {
                    LevelUpButton.Find ("icon_5").gameObject.SetActive (true);
                }else {
                    if (PlayData.HeroLevel[UseID] < PlayData.HeroMaxLevel){
                        // Other hero levels show the coin icon below level 3 and the diamond icon
                        // from then on, with the price from Hero_NeedMoney.
                        CheckIcon_CoinDiamond(PlayData.HeroLevel[UseID] < 3);
                        LevelUpButton.Find ("Num").gameObject.SetActive (true);
                        LevelUpMoney.text = AdditionData.Hero_NeedMoney [UseID, PlayData.HeroLevel [UseID]].ToString ();
                    }

                }
            }
            break;
        case SelectID.PET:
            // Pets show coins below lock level 10 and diamonds from then on, with the price at
            // Pet_NeedMoney[pet row, lock level]. Tools are always priced in coins by
            // PlayData.UpgradeTool_Coin.
            CheckIcon_CoinDiamond(PlayData.PetLockLevel[UseID] < 10);
            LevelUpButton.Find ("Num").gameObject.SetActive (true);
            LevelUpMoney.text = AdditionData.Pet_NeedMoney [UseID, PlayData.PetLockLevel [UseID]].ToString ();
            break;
        case SelectID.TOOL:
            CheckIcon_CoinDiamond(true);
            LevelUpButton.Find ("Num").gameObject.SetActive (true);
            LevelUpMoney.text = (PlayData.UpgradeTool_Coin (UseID)).ToString () ;
            break;
        }
    }

    /// <summary>
    /// Exactly one of the coin and diamond icons is visible.
    /// </summary>
    void CheckIcon_CoinDiamond(bool coin) {
        LevelUpButton.Find ("icon_coin").gameObject.SetActive (coin);
        LevelUpButton.Find ("icon_diamond").gameObject.SetActive (!coin);
    }

    /// <summary>
    /// Hero_ID is one-based. Life pips are painted white for the first HeroLife[Hero_ID - 1] pips
    /// and black for the rest, so 3 life with 5 pips gives three white and two black.
    /// </summary>
    void ShowHeroInFoItem(Transform item, int Hero_ID) {

        Transform LifeShow = item.Find ("Life");

        for(int i= 0;i<LifeShow.childCount;i++){

            Image LifeLevel = LifeShow.GetChild(i).GetComponent<Image>();

            LifeLevel.color = Color.black;
            if (i < (PlayData.HeroLife[Hero_ID - 1])) {
                LifeLevel.color = Color.white;
            }

        }

        // An unowned hero at level 0 still shows level 1.
        if (PlayData.HeroLevel [Hero_ID - 1] <= 0) {
            item.Find ("LevelNum").GetComponent<Text> ().text = "1";
        } else {
            item.Find ("LevelNum").GetComponent<Text> ().text = PlayData.HeroLevel [Hero_ID - 1].ToString();
        }

        item.Find ("ScoreNum").GetComponent<Text>().text = PlayData.CheckHero_ScoreAddition(Hero_ID).ToString()+"%";
        item.Find ("CoinNum").GetComponent<Text>().text = PlayData.CheckHero_CoinAddition(Hero_ID).ToString()+"%";

        item.Find ("Skill2").gameObject.SetActive(false);
        // Hero 1 shows no skill. Hero 2 shows an icon and the Skill2 label without a number.
        // Heroes 3 and up show an icon, a number and the SkillHero label. PlayerSkill starts at
        // hero 2, hence the index Hero_ID - 2, while PlayerName starts at hero 1.
        if (Hero_ID == 1) {
            item.Find ("SkillNum").gameObject.SetActive(false);
            item.Find ("SkillIcon").gameObject.SetActive (false);
        } else if (Hero_ID == 2) {
            item.Find ("Skill2").gameObject.SetActive(true);
            item.Find ("SkillNum").gameObject.SetActive(false);
            item.Find ("SkillIcon").gameObject.SetActive (true);
            item.Find ("SkillIcon").GetComponent<Image>().sprite = Resources.Load<GameObject>("UI/ResourseImage").
                GetComponent<ResourseImage>().PlayerSkill[Hero_ID-2];
        } else {
            item.Find ("SkillNum").gameObject.SetActive(true);
            item.Find ("SkillIcon").gameObject.SetActive (true);
            item.Find ("SkillIcon").GetComponent<Image>().sprite = Resources.Load<GameObject>("UI/ResourseImage").
                GetComponent<ResourseImage>().PlayerSkill[Hero_ID-2];
            item.Find ("SkillNum").GetComponent<Text>().text = PlayData.CheckHero_SkillAddition(Hero_ID).ToString();
            item.Find ("SkillNum/Skill").GetComponent<Text>().text = SkillHero(Hero_ID);
        }

        item.Find ("HeroName").GetComponent<Image>().sprite = Resources.Load<GameObject>("UI/ResourseImage")
            .GetComponent<ResourseImage>().PlayerName[Hero_ID-1];
    }

    /// <summary>
    /// Returns the label for hero IDs 3 to 8 and an empty string for any other ID.
    /// </summary>
    string SkillHero(int ID) {
        string skill = string.Empty;
        switch (ID) {
        case 3:
            skill = "磁铁道具";
            break;
        case 4:
            skill = "金币*2";
            break;
        case 5:
            skill = "无敌冲刺";
            break;
        case 6:
            skill = "护盾";
            break;
        case 7:
            skill = "巨大化";
            break;
        case 8:
            skill = "免费复活";
            break;
        }
        return skill;
    }

    /// <summary>
    /// Entering the drag area starts tracking and leaving it switches hero. The handlers are
    /// assigned rather than added, so reopening the main screen does not stack them.
    /// </summary>
    void InitDragButton() {
        Button DragButtonNow = DragButton.GetComponent<Button> ();
        EventTriggerListener.Get (DragButtonNow.gameObject).onEnter = OnDrag;
        EventTriggerListener.Get (DragButtonNow.gameObject).onExit = OnDragEnd;
    }

    /// <summary>
    /// Marks the previewed hero as bought by adding one level from 0 and saving it as the hero in
    /// use. It then runs the same refresh as CheckHeroLockButton.
    /// </summary>
    public void PayHeroLock() {
        PlayData.UpdateHeroLevel (Hero_Use, 1);
        PlayData.UpdateHeroUse(Hero_Use);
        ShowLevelUpButton (PlayData.HeroLevel [Hero_Use - 1] >= 1
            && PlayData.HeroLevel [Hero_Use - 1] < PlayData.HeroMaxLevel);

        ShowLockButton (!(PlayData.HeroLevel [Hero_Use - 1] >= 1));
        CheckLevelMoneyNum (selectID, Hero_Use);

        CheckGiftButton (SelectButton.Find ("Button"));
        CheckInfoShow ();
    }

    /// <summary>
    /// Redraws the level-up, lock, price, gift and counter state after the hero's level changes
    /// elsewhere.
    /// </summary>
    public void CheckHeroLockButton() {
        ShowLevelUpButton (PlayData.HeroLevel [Hero_Use - 1] >= 1
            && PlayData.HeroLevel [Hero_Use - 1] < PlayData.HeroMaxLevel);

        ShowLockButton (!(PlayData.HeroLevel [Hero_Use - 1] >= 1));
        CheckLevelMoneyNum (selectID, Hero_Use);

        CheckGiftButton (SelectButton.Find ("Button"));
        CheckInfoShow ();
    }

    /// <summary>
    /// Saves the hero and refreshes the gift row on whichever of the main screen or the map is
    /// currently active.
    /// </summary>
    public void PayGift2HeroLock() {
        PlayData.UpdateHeroUse (Hero_Use);

        if (MainUI.gameObject.activeInHierarchy) {
            CheckGiftButton (SelectButton.Find ("Button"));
        } else {
            CheckGiftButton (MapUI.Find ("Button"));
        }
    }

    public void OnDrag(GameObject obj) {
        switch (obj.name) {
        case "DragButton":
            DRAG = true;
            break;
        }
    }

    /// <summary>
    /// A negative offset.x, a leftward swipe, moves to the next hero. Zero or positive moves to the
    /// previous one, so leaving without a new press still switches using the last stored offset.
    /// </summary>
    public void OnDragEnd(GameObject obj) {
        switch (obj.name) {
        case "DragButton":

            DRAG = false;

            if (offset.x < 0) {
                HeroArrowSelectRight ();
            } else {
                HeroArrowSelectLeft ();
            }
            break;
        }
    }

    /// <summary>
    /// The first three children of GiftParent are the buttons for gifts 1 to 3. Each is shown
    /// unless its gift is owned, so the parent needs at least three children.
    /// </summary>
    public void CheckGiftButton(Transform GiftParent) {
        for (int i = 0; i < 3; i++) {
            GiftParent.GetChild (i).gameObject.SetActive (true);
        }
        if (PlayData.Gift1) {
            GiftParent.GetChild (0).gameObject.SetActive (false);
        }
        if (PlayData.Gift2) {
            GiftParent.GetChild (1).gameObject.SetActive (false);
        }
        if (PlayData.Gift3) {
            GiftParent.GetChild (2).gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Clears the ISMainLock flag that ShowMainUI sets.
    /// </summary>
    void HideMainUI() {
        UIControl.ISMainLock = false;
        MainUI.gameObject.SetActive (false);
    }

    /// <summary>
    /// Leaving the selection screen brings the Set button back in place of Back.
    /// </summary>
    void HideSelectUI() {
        SelectUI.gameObject.SetActive(false);
        CheckInFoBack_SetButton (false);
    }

    //UI
    public void ShowMainInFo() {
        // Shows the top bar and caches its buttons and timer. It starts in the main-screen state,
        // with Set visible and stamina hidden, and routes every child under Button to OnClick.
        MainInfoUI.gameObject.SetActive(true);
        Back_Button = MainInfoUI.Find("Button/Back_Button");
        Set_Button = MainInfoUI.Find("Button/Set_Button");
        Buy_Strength = MainInfoUI.Find("Button/Buy_Strength");
        TimeShow = MainInfoUI.Find ("Time");
        CheckInFoBack_SetButton(false);
        ShowStrengthData(false);
        Transform InfoButton = MainInfoUI.transform.Find("Button");
        for (int i = 0; i < InfoButton.childCount; i++) {
            Button InfoButtonNow = InfoButton.GetChild(i).GetComponent<Button>();
            EventTriggerListener.Get(InfoButtonNow.gameObject).onClick = OnClick;
        }
    }

    /// <summary>
    /// Exactly one of Back and Set is visible. Passing true means a sub-screen is open.
    /// </summary>
    void CheckInFoBack_SetButton(bool back) {
        Back_Button.gameObject.SetActive(back);
        Set_Button.gameObject.SetActive(!back);
    }

    /// <summary>
    /// The stamina count, buy button and timer are shown together, and ShowMapUI is the only caller
    /// here that passes true.
    /// </summary>
    void ShowStrengthData(bool show) {
        Buy_Strength.gameObject.SetActive(show);
        StrengthNum.gameObject.SetActive(show);
        TimeShow.gameObject.SetActive (show);
    }

    /// <summary>
    /// Refills stamina from wall-clock time elapsed since the stored last refill. For example, with
    /// StrengthBackTime at 300 seconds and 750 seconds elapsed, 750 / 300 = 2 points are returned,
    /// the 750 % 300 = 150 seconds left over stay counted, and the countdown shows 300 - 150 = 150.
    /// Runs once a second through InvokeRepeating while stamina is below maximum.
    /// </summary>
    public void CheckStrengthTime() {
        DateTime now = DateTime.Now;
        // Strength_LastTime is stored as text and parsed with Convert.ToDateTime, which throws
        // FormatException on text it cannot parse.
        DateTime LastTime = Convert.ToDateTime(PlayData.Strength_LastTime);
        TimeSpan changeTime = now - LastTime;
        double checkSecond = changeTime.TotalSeconds;
        if (checkSecond >= PlayData.StrengthBackTime)
        {
            int returnStrength = (int)(checkSecond / PlayData.StrengthBackTime);
            int leftOver = (int)checkSecond % PlayData.StrengthBackTime;
            PlayData.UpdateStrength(returnStrength);
            // The base time moves to the start of the period under way, so the next check counts
            // from there rather than from the old timestamp.
            PlayData.UpdateStrengthTime(now.AddSeconds(-leftOver));
            CheckInfoShow();
            if(PlayData.Strength < PlayData.Strength_Max){
                int timeShow_second = PlayData.StrengthBackTime - leftOver;
                CheckShowTime(timeShow_second,now);
            }else{
                TimeShow.gameObject.SetActive(false);
                SHOW_TIME = false;
                CancelInvoke("CheckStrengthTime");
            }
        }else{
            // While under one period, the display shows the time left. For example, 120 seconds
            // elapsed of 300 shows 180 seconds, that is 03:00.
            int timeShow_second = PlayData.StrengthBackTime - (int)checkSecond;
            CheckShowTime(timeShow_second,now);
        }
    }

    /// <summary>
    /// The modulo turns a full period into 0, so 300 seconds with a 300-second period shows 00:00.
    /// Minutes and seconds are zero-padded to two digits, so 150 seconds shows 02:30.
    /// </summary>
    void CheckShowTime(int checkSecond, DateTime now){

        int timeShow_second = checkSecond % PlayData.StrengthBackTime;

        int timeShow_Minute = timeShow_second / 60;
        int timeShow_Second = timeShow_second % 60;

        if (timeShow_Minute < 10) {
            TimeShow.Find("M").GetComponent<Text>().text = "0" + timeShow_Minute.ToString();
        }else {
            TimeShow.Find("M").GetComponent<Text>().text = timeShow_Minute.ToString();
        }
        if (timeShow_Second < 10) {
            TimeShow.Find("S").GetComponent<Text>().text = "0" + timeShow_Second.ToString();
        }else{
            TimeShow.Find("S").GetComponent<Text>().text = timeShow_Second.ToString();
        }
    }

    //UI

    void ShowSetUI() {
        // Instantiates the settings pop-up under this controller and binds its canvas to the UI
        // camera. Releasing the Quality, ShakeSwitch and Music sliders is handled by
        // UIPause.OnClick.
        GameObject Set = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_Set), externalTrans);
        Set.GetComponent<Canvas>().worldCamera = MonoBehaviourSingleton<UIControl>.Instance.UiCamera;
        MonoBehaviourSingleton<UIPause>.Instance.initPauseUI();
        EventTriggerListener.Get (Set.transform.Find ("UI/Quality").GetComponent<Slider> ().gameObject).onUp = MonoBehaviourSingleton<UIPause>.Instance.OnClick;
        EventTriggerListener.Get (Set.transform.Find ("UI/ShakeSwitch").GetComponent<Slider> ().gameObject).onUp = MonoBehaviourSingleton<UIPause>.Instance.OnClick;
        EventTriggerListener.Get (Set.transform.Find ("UI/Music").GetComponent<Slider> ().gameObject).onUp = MonoBehaviourSingleton<UIPause>.Instance.OnClick;
    }

    void ShowExit() {
        // The exit prompt only needs its canvas bound to the UI camera. Its buttons are not wired
        // here.
        GameObject ExitUI = GameObjectDo.initUI (Resources.Load<GameObject> (UISourse.Path_ExitUI), externalTrans);
        ExitUI.GetComponent<Canvas> ().worldCamera = MonoBehaviourSingleton<UIControl>.Instance.UiCamera;
    }

    void ShowSignUI() {
        // The sign-in pop-up's buttons are routed to UISign.OnClick.
        GameObject SignUI = GameObjectDo.initUI(Resources.Load<GameObject> (UISourse.Path_Sign), externalTrans);
        SignUI.GetComponent<Canvas>().worldCamera = MonoBehaviourSingleton<UIControl>.Instance.UiCamera;
        Transform Button = SignUI.transform.Find ("UI/Button");
        for (int i = 0; i < Button.childCount; i++) {
            UnityEngine.UI.Button nowButton = Button.GetChild (i).GetComponent<UnityEngine.UI.Button>();
            EventTriggerListener.Get (nowButton.gameObject).onClick = MonoBehaviourSingleton<UISign>.Instance.OnClick;
        }
    }

    void ShowReadyUI() {
        // Opens the level start pop-up, and saves the previewed hero as the one in use only if it
        // is owned.
        GameObject ReadyUI = GameObjectDo.initUI(Resources.Load<GameObject> (UISourse.Path_ReayUI), externalTrans);
        ReadyUI.transform.GetComponent<Canvas>().worldCamera = MonoBehaviourSingleton<UIControl>.Instance.UiCamera;
        if (PlayData.HeroLevel [Hero_Use - 1] > 0) {
            PlayData.UpdateHeroUse (Hero_Use); 
        }
    }

    /// <summary>
    /// The hero and pet purchase pop-up exists only when ServerData.NonePieceBuyUI is true.
    /// Otherwise this does nothing, and callers send the purchase through ServerData instead.
    /// </summary>
    public void ShowPayHeroPet() {
        if (ServerData.NonePieceBuyUI) {
            GameObject OverUI = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.path_PayHeroPet), externalTrans);
            OverUI.GetComponent<Canvas>().worldCamera = MonoBehaviourSingleton<UIControl>.Instance.UiCamera;
            Transform Button = OverUI.transform.Find("UI/Button");
            for (int i = 0; i < Button.childCount; i++) {
                UnityEngine.UI.Button OverButton = Button.GetChild(i).GetComponent<UnityEngine.UI.Button>();
                EventTriggerListener.Get(OverButton.gameObject).onClick = MonoBehaviourSingleton<PayUIHeroPet>.Instance.OnClick;
            }
            ServerData.Instance.CheckButton_Get(Button);
        }
    }

    public void ShowPayMoney(PAYUIID id) {
        // Gift pop-ups always open locally. Coin, diamond and stamina shops open locally only when
        // NonePieceBuyUI is true, and otherwise go to ServerData.CheckNonePieceBuy_Money.
        if (ServerData.NonePieceBuyUI || id.Equals(PAYUIID.PayUIGift1) || id.Equals(PAYUIID.PayUIGift2)
            || id.Equals(PAYUIID.PayUIGift3) || id.Equals(PAYUIID.PayUIGift4)) {
            // An id without a case of its own falls back to the coin shop prefab.
            string path = UISourse.path_PayCoin;
            switch (id) {
            case PAYUIID.PayUICoin:
                path = UISourse.path_PayCoin;
                break;
            case PAYUIID.PayUIDiamond:
                path = UISourse.path_PayDiamond;
                break;
            case PAYUIID.PayUIStrength:
                path = UISourse.path_PayStrength;
                break;
            case PAYUIID.PayUIGift1:
                path = UISourse.path_PayGift1;
                break;
            case PAYUIID.PayUIGift2:
                path = UISourse.path_PayGift2;
                break;
            case PAYUIID.PayUIGift3:
                path = UISourse.path_PayGift3;
                break;
            case PAYUIID.PayUIGift4:
                path = UISourse.path_PayGift4;
                break;
            }
            GameObject OverUI = GameObjectDo.initUI(Resources.Load<GameObject>(path), externalTrans);
            OverUI.GetComponent<Canvas>().worldCamera = MonoBehaviourSingleton<UIControl>.Instance.UiCamera;
            MonoBehaviourSingleton<PayUIMoney>.Instance.ShowPayUI();
            Transform Button = OverUI.transform.Find("UI/Button");
            for (int i = 0; i < Button.childCount; i++) {
                UnityEngine.UI.Button OverButton = Button.GetChild(i).GetComponent<UnityEngine.UI.Button>();
                EventTriggerListener.Get(OverButton.gameObject).onClick = MonoBehaviourSingleton<PayUIMoney>.Instance.OnClick;
            }
            // ServerData adjusts the pop-up's buttons after they are wired to PayUIMoney.
            ServerData.Instance.CheckButton_Get(Button);
        } else {
            ServerData.Instance.CheckNonePieceBuy_Money(id);
        }
    }

    /// <summary>
    /// Same pattern as ShowPayMoney for buying the maximum level. Its buttons go to
    /// PayUIMoney.OnClickMaxLevel, or the request goes to ServerData when the local pop-up is
    /// disabled.
    /// </summary>
    public void ShowPayMaxLevel() {
        if (ServerData.NonePieceBuyUI) {
            GameObject OverUI = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.path_PayMaxLevel), externalTrans);
            OverUI.GetComponent<Canvas>().worldCamera = MonoBehaviourSingleton<UIControl>.Instance.UiCamera;
            MonoBehaviourSingleton<PayUIMoney>.Instance.ShowPayUI();
            Transform Button = OverUI.transform.Find("UI/Button");
            for (int i = 0; i < Button.childCount; i++) {
                UnityEngine.UI.Button OverButton = Button.GetChild(i).GetComponent<UnityEngine.UI.Button>();
                EventTriggerListener.Get(OverButton.gameObject).onClick = MonoBehaviourSingleton<PayUIMoney>.Instance.OnClickMaxLevel;
            }
            ServerData.Instance.CheckButton_Get(Button);
        } else {
            ServerData.Instance.CheckNonePieceBuy_MaxLevel();
        }
    }

}
