/*
 * Drives the pet and tool selection screen. InitSelectUI caches the child transforms and the
 * starting selections, then ShowSelectItem opens one tab and points the camera, the displayed
 * model and the highlight at the current item. Clicks and arrow presses change Pet_Use or
 * Tool_Use, refresh the info panel through ShowPetInfo or ShowTool_InFo, move the Selected
 * highlight onto the matching Content child and swap the model. Upgrade and unlock methods spend
 * coins or diamonds through PlayData, redraw the panel and play a particle at tempTrans. tempTrans
 * is the shared model transform that Update spins while the drag area is hovered and the mouse is
 * held.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 在外部角色选择
/// </summary>
public class UISelect : MonoBehaviourSingleton<UISelect>
{
    /// <summary>
    /// 外部角色UI界面
    /// </summary>
    private Transform selectTrans;
    /// <summary>
    /// The two tab roots; after ShowSelectItem with a known name, exactly one of them is active.
    /// </summary>
    private Transform PetList, ToolList;
    /// <summary>
    /// Content containers whose children are named "Pet_n" or "Tool_n" with n starting at 1; every
    /// highlight move looks up a child by that exact name.
    /// </summary>
    private Transform PetItem, ToolItem;
    private Transform PetInfo, ToolInFo;
    /// <summary>
    /// Only Tool_Use has an initializer, so Hero_Use and Pet_Use start at 0 until InitSelectUI
    /// assigns them. Pet_Use and Tool_Use are 1-based ids, which is why every array read subtracts
    /// 1.
    /// </summary>
    public int Hero_Use, Pet_Use, Tool_Use = 1;
    private Transform DragButton;

    private CameraTransition cameraMove;

    private Transform Select_Hero, Select_Pet, Select_Tool;

    /// <summary>
    /// 选择界面的点击实现
    /// </summary>
    public void OnDrag_Pet()
    {
        // Snaps the highlight back onto the current pet's item; if no child is named for the
        // current value, Find returns null and reading position throws.
        Select_Pet.position = PetItem.Find("Pet_" + Pet_Use.ToString()).position;
    }
    public void OnDrag_Tool()
    {
        Select_Tool.position = ToolItem.Find("Tool_" + Tool_Use.ToString()).position;
    }

    /// <summary>
    /// Selects and unlocks Pet_Use, then redraws the buttons from the new level: level-up shows
    /// only for levels from 1 up to just below Pet_MaxLevel, and the unlock button only while the
    /// level is below 1.
    /// </summary>
    public void PayPetLock()
    {
        PlayData.UpdatePetUse(Pet_Use);//使用
        PlayData.UpdatePetLockLevel(Pet_Use, 1); //解锁
        ExternalUIController.Instance.CheckInfoShow();
        ExternalUIController.Instance.ShowLevelUpButton(PlayData.PetLockLevel[Pet_Use - 1] >= 1 && PlayData.PetLockLevel[Pet_Use - 1] < PlayData.Pet_MaxLevel);
        ExternalUIController.Instance.ShowLockButton(PlayData.PetLockLevel[Pet_Use - 1] >= 1 ? false : true);
        ExternalUIController.Instance.CheckLevelMoneyNum(ExternalUIController.Instance.selectID, Pet_Use);
        ExternalUIController.Instance.CheckGiftButton(ExternalUIController.Instance.SelectButton.Find("Button"));
    }

    /// <summary>
    /// Branches on the tab that ShowSelectItem recorded. The hero branch reads
    /// ExternalUIController's own Hero_Use and tempTrans, not this class's fields. The pet call
    /// passes the 1-based Pet_Use while the tool call passes Tool_Use - 1, the same id styles these
    /// PlayData methods get elsewhere in this class.
    /// </summary>
    public void ClickMaxLevel()
    {
        switch (ExternalUIController.Instance.selectID)
        {
            case SelectID.HERO:
                PlayData.UpdateHeroLevel(ExternalUIController.Instance.Hero_Use, PlayData.HeroMaxLevel);
                
                PlayData.UpdateHeroLife(ExternalUIController.Instance.Hero_Use);
                ExternalUIController.Instance.ShowHeroInFo();
                ParticleManager.Instance.PlayUpgradeParticle(ExternalUIController.tempTrans.position);
                break;
            case SelectID.PET:
                PlayData.UpdatePetLockLevel(Pet_Use, PlayData.Pet_MaxLevel);
                ShowPetInfo(Pet_Use);
                ParticleManager.Instance.PlayUpgradeParticle(tempTrans.position);
                break;
            case SelectID.TOOL:
                PlayData.UpgradeTool_Level(Tool_Use - 1, PlayData.ToolMaxLevel);
                ShowTool_InFo(Tool_Use);
                ParticleManager.Instance.PlayUpgradeParticle(tempTrans.position);
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Takes the id from the button name after its four-character prefix, e.g. "Pet_3" gives 3; a
    /// name without digits there makes int.Parse throw.
    /// </summary>
    public void OnPetClick(GameObject obj)
    {
        Pet_Use = int.Parse((obj.name.Substring(4)));
        ShowPetInfo(Pet_Use);
        Select_Pet.position = PetItem.Find("Pet_" + Pet_Use.ToString()).position;
        GameController.Instance.ChangePet(Pet_Use);
    }
    /// <summary>
    /// Wraps within 1..MaxPetCount: left from 1 drops to 0 and becomes MaxPetCount, right from
    /// MaxPetCount becomes 1. The refresh steps match OnPetClick.
    /// </summary>
    public void PetArrowSelect(bool left)
    {
        if (left)
        {
            Pet_Use--;
            if (Pet_Use <= 0)
            {
                Pet_Use = PlayData.MaxPetCount;
            }
        }
        else
        {
            Pet_Use++;
            if (Pet_Use > PlayData.MaxPetCount)
            {
                Pet_Use = 1;
            }
        }
        ShowPetInfo(Pet_Use);
        Select_Pet.position = PetItem.Find("Pet_" + Pet_Use.ToString()).position;
        GameController.Instance.ChangePet(Pet_Use);
    }

    /// <summary>
    /// Tool ids wrap within a fixed range of 1..6 rather than a PlayData count, e.g. right from 6
    /// gives 1 and left from 1 gives 6.
    /// </summary>
    public void ToolArrowSelect(bool left)
    {
        if (left)
        {
            Tool_Use--;
            if(Tool_Use<=0)
            {
                Tool_Use = 6;
            }
        }
        else
        {
            Tool_Use++;
            if (Tool_Use > 6)
            {
                Tool_Use = 1;
            }
        }

        ShowTool_InFo(Tool_Use);
        Select_Tool.position = ToolItem.Find("Tool_" + Tool_Use.ToString()).position;
        ToolMode.Instance.ChangeTool(Tool_Use);
    }

    public void OnToolClick(GameObject obj)
    {
        // The tool prefix is five characters long, so "Tool_2" parses to 2.
        Tool_Use = int.Parse((obj.name.Substring(5)));
        ShowTool_InFo(Tool_Use);
        Select_Tool.position = ToolItem.Find("Tool_" + Tool_Use.ToString()).position;
        ToolMode.Instance.ChangeTool(Tool_Use);
    }

    /// <summary>
    /// Saves the browsed pet as the one in use only when its level is above 0, so a locked pet is
    /// not stored; then removes the preview models and sends the camera back to its start position.
    /// </summary>
    public void SetHero_PetData()
    {
        if(PlayData.PetLockLevel[Pet_Use-1]>0)
        {
            PlayData.UpdatePetUse(Pet_Use);
        }
        GameController.Instance.ClearPet();
        GameController.Instance.ClearPlayer();
        ToolMode.Instance.ClearTool();
        cameraMove.StartPos();
    }

    /// <summary>
    /// UseID arrives 1-based and is turned into an array index. The cost is Pet_NeedMoney[index,
    /// current level]: below level 10 it is paid in coins, from 10 on in diamonds. E.g. pet 2 at
    /// level 3 costs Pet_NeedMoney[1, 3] coins. When funds are short, only the matching payment
    /// panel opens. The level write and panel refresh act on the Pet_Use field.
    /// </summary>
    public void PetLevelUp(int UseID)
    {
        UseID--;
        int Cost;
        if(PlayData.PetLockLevel[UseID] < 10)
        {
            Cost = AdditionData.Pet_NeedMoney[UseID, PlayData.PetLockLevel[UseID]];
            if (PlayData.CoinNum >= Cost)
            {
                SoundController.Instance.PlaySoundFromName("Upgrade");
                PlayData.UpdateCoinNum(-Cost);//扣费
                PlayData.UpdatePetLockLevel(Pet_Use, 1);//解锁

                ShowPetInfo(Pet_Use);
                ExternalUIController.Instance.CheckInfoShow();
                // The particle takes the model's x and z with y forced to 0.
                ParticleManager.Instance.PlayUpgradeParticle(new Vector3(tempTrans.position.x, 0, tempTrans.position.z));
            }
            else
            {

                ExternalUIController.Instance.ShowPayMoney(PAYUIID.PayUICoin);

            }
        }
        else
        {
            Cost = AdditionData.Pet_NeedMoney[UseID, PlayData.PetLockLevel[UseID]];
            if (PlayData.Diamond >= Cost)
            {
                SoundController.Instance.PlaySoundFromName("Upgrade");
                PlayData.UpdateDiamond(-Cost);//扣费
                PlayData.UpdatePetLockLevel(Pet_Use, 1);//解锁

                ShowPetInfo(Pet_Use);
                ExternalUIController.Instance.CheckInfoShow();
                ParticleManager.Instance.PlayUpgradeParticle(new Vector3(tempTrans.position.x, 0, tempTrans.position.z));
            }
            else
            {

                ExternalUIController.Instance.ShowPayMoney(PAYUIID.PayUIDiamond);

            }
        }
    }

    /// <summary>
    /// toolID arrives 1-based; the decremented index is used for cost and level, and index + 1 goes
    /// back to the panel. Tool upgrades cost coins only, priced by PlayData.UpgradeTool_Coin.
    /// </summary>
    public void ToolLevelUp(int toolID)
    {
        toolID--;
        int Cost = PlayData.UpgradeTool_Coin(toolID);
        if(PlayData.CoinNum>=Cost)
        {
            SoundController.Instance.PlaySoundFromName("Upgrade");
            PlayData.UpdateCoinNum(-Cost);//扣费
            PlayData.UpgradeTool_Level(toolID, 1);
            ShowTool_InFo(toolID + 1);
            ExternalUIController.Instance.CheckInfoShow();
            ParticleManager.Instance.PlayUpgradeParticle(new Vector3(tempTrans.position.x, 0, tempTrans.position.z));
        }
        else
        {
            ExternalUIController.Instance.ShowPayMoney(PAYUIID.PayUICoin);
        }
    }

    /// <summary>
    /// Has to run before any other method here, because it caches every transform and the camera
    /// that the rest dereference. name picks the opening tab, "Pet_Button" or "Tool_Button". A
    /// saved pet id of 0 or less falls back to 1, and the tool always restarts at 1.
    /// </summary>
    public void InitSelectUI(string name)
    {
        selectTrans = transform;
        cameraMove = Camera.main.GetComponent<CameraTransition>();
        selectTrans.gameObject.SetActive(true);
        DragButton = selectTrans.Find("DragButton");
        PetList = selectTrans.Find("Pet");
        ToolList = selectTrans.Find("Tool");
        PetItem = PetList.Find("PetSelect/Scroll View/Viewport/Content");
        ToolItem = ToolList.Find("ToolSelect/Scroll View/Viewport/Content");
        Select_Pet = PetList.Find("PetSelect/Scroll View/Viewport/Selected");
        Select_Tool = ToolList.Find("ToolSelect/Scroll View/Viewport/Selected");

        PetInfo = PetList.Find("PetInfo");
        ToolInFo = ToolList.Find("ToolInFo");
        InitDragButton();

        Hero_Use = ExternalUIController.Instance.Hero_Use;
        Pet_Use = PlayData.Pet_Use;
        if (Pet_Use <= 0)
        {
            Pet_Use = 1;
        }
        Tool_Use = 1;
        ShowSelectItem(name);
    }

    private void HideAll()
    {
        PetList.gameObject.SetActive(false);
        ToolList.gameObject.SetActive(false);
    }
    /// <summary>
    /// 显示选择界面
    /// </summary>
    /// <param name="name"></param>
    public void ShowSelectItem(string name)
    {
        // Hiding both lists first leaves exactly one visible; any other name leaves both hidden
        // and selectID unchanged. GetPet and GetTool assign tempTrans through their out parameter,
        // and Update and the upgrade particles depend on it, so a tab has to be opened before
        // dragging or upgrading.
        HideAll();

        switch (name)
        {
            case "Pet_Button":
                ExternalUIController.Instance.selectID = SelectID.PET;
                PetList.gameObject.SetActive(true);
                ShowPetInfo(Pet_Use);
                ExternalUIController.Instance.PetSelectPoint();
                GameController.Instance.HidePlayer();
                ToolMode.Instance.HideTool();
                GameController.Instance.ChangePet(Pet_Use);
                cameraMove.ChoosePetPos();
                GameController.Instance.GetPet(Pet_Use, out tempTrans);
                Select_Pet.position = PetItem.Find("Pet_" + Pet_Use.ToString()).position;
                break;
            case "Tool_Button":
                ExternalUIController.Instance.selectID = SelectID.TOOL;
                ToolList.gameObject.SetActive(true);
                ShowTool_InFo(Tool_Use);
                ExternalUIController.Instance.ToolSelectPoint();
                ToolMode.Instance.ChangeTool(Tool_Use);   
                GameController.Instance.HidePlayer();
                GameController.Instance.HidePet();
                cameraMove.ChooseItemPos();

                ToolMode.Instance.GetTool(Tool_Use, out tempTrans);
                Select_Tool.position = ToolItem.Find("Tool_" + Tool_Use.ToString()).position;
                break;
        }

    }

    /// <summary>
    /// 显示选择界面的角色信息
    /// </summary>
    private void ShowPetInfo(int PetUse)
    {
        // The price text is refreshed only below max level. The button state follows the level,
        // e.g. level 0 shows only the unlock button, a level between 1 and max shows level-up, and
        // max shows the max marker.
        ShowPetInFoItem(PetInfo, PetUse);
        if (PlayData.PetLockLevel[PetUse - 1] < PlayData.Pet_MaxLevel)
        {
            ExternalUIController.Instance.CheckLevelMoneyNum(ExternalUIController.Instance.selectID, PetUse);
        }
        ExternalUIController.Instance.CheckSelectPoint(PetUse + 1);
        ExternalUIController.Instance.ShowLevelUpButton(PlayData.PetLockLevel[PetUse - 1] >= 1 && PlayData.PetLockLevel[PetUse - 1] < PlayData.Pet_MaxLevel);
        ExternalUIController.Instance.ShowLockButton(PlayData.PetLockLevel[PetUse - 1] >= 1 ? false : true);
        ExternalUIController.Instance.CheckLevelMax(PlayData.PetLockLevel[PetUse - 1] >= PlayData.Pet_MaxLevel);
    }

    /// <summary>
    /// A locked pet (level 0 or below) shows "1" instead of its stored level. Pet 1 has its skill
    /// row hidden; every other id gets its text from SkillPet. The name sprite is loaded from
    /// Resources on each call and indexed by Pet_ID - 1.
    /// </summary>
    private void ShowPetInFoItem(Transform item, int Pet_ID)
    {
        if(PlayData.PetLockLevel[Pet_ID-1]<=0)
        {
            item.Find("LevelNum").GetComponent<Text>().text = 1.ToString();
        }
        else
        {
            item.Find("LevelNum").GetComponent<Text>().text = PlayData.PetLockLevel[Pet_ID - 1].ToString();
        }
        item.Find("ScoreNum").GetComponent<Text>().text = PlayData.CheckPet_ScoreAddition(Pet_ID).ToString() + "%";
        item.Find("CoinNum").GetComponent<Text>().text = PlayData.CheckPet_CoinAddition(Pet_ID).ToString() + "%";
        item.Find("SkillNum").GetComponent<Text>().text = PlayData.CheckPet_SkillAddition(Pet_ID).ToString();
        if (Pet_ID == 1)
        {
            item.Find("SkillNum").gameObject.SetActive(false);
        }
        else
        {
            item.Find("SkillNum").gameObject.SetActive(true);
            item.Find("SkillNum/Skill").GetComponent<Text>().text =SkillPet(Pet_ID);
        }
            
        item.Find("PetName").GetComponent<Image>().sprite = Resources.Load<GameObject>("UI/ResourseImage").GetComponent<ResourseImage>().PetName[Pet_ID - 1];
    }
    /// <summary>
    /// Any id outside 2 to 5 returns an empty string, including pet 1, whose skill row
    /// ShowPetInFoItem hides anyway.
    /// </summary>
    private string SkillPet(int ID)
    {
        switch (ID)
        {
            case 2:
                return "自动清除前方障碍";
            case 3:
                return "自动回1滴血";
            case 4:
                return "双倍金币";
            case 5:
                return "增肌10秒道具持续时间";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Tools have no locked state, so the unlock button is always hidden; level-up shows while the
    /// level is below ToolMaxLevel, and the max marker shows at or above it.
    /// </summary>
    private void ShowTool_InFo(int ToolUse)
    {
        ShowToolInFoItem(ToolInFo, ToolUse);
        if (PlayData.Tool_Level[ToolUse - 1] < PlayData.ToolMaxLevel)
        {
            ExternalUIController.Instance.CheckLevelMoneyNum(ExternalUIController.Instance.selectID,ToolUse);
        }
        ExternalUIController.Instance.CheckSelectPoint(ToolUse-1);
        ExternalUIController.Instance.ShowLevelUpButton(PlayData.Tool_Level[ToolUse - 1] < PlayData.ToolMaxLevel);
        ExternalUIController.Instance.ShowLockButton(false);
        ExternalUIController.Instance.CheckLevelMax(PlayData.Tool_Level[ToolUse - 1] >= PlayData.ToolMaxLevel);
    }

    /// <summary>
    /// The level and both text tables are all indexed by Tool_ID - 1.
    /// </summary>
    private void ShowToolInFoItem(Transform item, int Tool_ID)
    {
        item.Find("LevelNum").GetComponent<Text>().text = PlayData.Tool_Level[Tool_ID - 1].ToString();
        item.Find("Name").GetComponent<Text>().text = AdditionData.ToolName[Tool_ID - 1];
        item.Find("Text").GetComponent<Text>().text = AdditionData.ToolInFo[Tool_ID - 1];
    }

    /// <summary>
    /// DRAG follows the pointer hovering over DragButton: entering sets it and leaving clears it,
    /// through the listener's enter and exit callbacks.
    /// </summary>
    private void InitDragButton()
    {
        Button button = DragButton.GetComponent<Button>();
        EventTriggerListener.Get(button.gameObject).onEnter = OnDrag;
        EventTriggerListener.Get(button.gameObject).onExit = OnDragEnd;
    }
    private bool DRAG = false;
    private Vector3 StartPosition;
    private Vector3 previousPosition;
    private Vector3 offset;
    /// <summary>
    /// Checks the name so that only DragButton changes the flag.
    /// </summary>
    public void OnDrag(GameObject obj)
    {
        switch (obj.name)
        {
            case "DragButton":
                DRAG = true;
                break;
            default:
                break;
        }
    }

    public void OnDragEnd(GameObject obj)
    {
        switch (obj.name)
        {
            case "DragButton":
                DRAG = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The model currently shown; GetPet or GetTool fills it through an out parameter, and it stays
    /// null until ShowSelectItem runs.
    /// </summary>
    Transform tempTrans;

    /// <summary>
    /// While DRAG is set, a press records the mouse position, and each held frame uses the movement
    /// since the previous frame. The model turns around the axis (0, dx + dy, 0), negated, by an
    /// angle equal to the movement length. E.g. a movement of (3, 4) gives the axis (0, -7, 0) and
    /// 5 degrees. Afterwards tempTrans is fetched again for the current selection.
    /// </summary>
    private void Update()
    {
        if (DRAG)
        {
            if(Input.GetMouseButtonDown(0))
            {
                StartPosition = Input.mousePosition;
                previousPosition = Input.mousePosition;
            }
            if (Input.GetMouseButton(0))
            {
                offset = Input.mousePosition - previousPosition;
                previousPosition = Input.mousePosition;
                tempTrans.Rotate(-new Vector3(0, offset.y + offset.x, 0), offset.magnitude);
                if (ExternalUIController.Instance.selectID.Equals(SelectID.PET))
                {
                    GameController.Instance.GetPet(Pet_Use,out tempTrans);
                }
                else
                {
                    ToolMode.Instance.GetTool(Tool_Use, out tempTrans);
                }
            }
        }
        
        // On the tool tab the ToolMode root turns 2.5 degrees about the up axis on each frame
        // while it has children, so its speed follows the frame rate.
        if (ToolMode.Instance.transform.childCount > 0 && ExternalUIController.Instance.selectID.Equals(SelectID.TOOL))
        {
            ToolMode.Instance.transform.Rotate(Vector3.up * 2.5f);
        }
    }

}
