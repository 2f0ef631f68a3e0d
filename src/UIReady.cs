/*
 * Runs the pre-level screen for PlayData.Level_Use: it shows earned stars, a level title, and the
 * mission icon and star targets read from that level's LevelData asset, then starts the level or
 * returns to other menus. Starting needs and costs 5 strength. Until tutorial step 1 is recorded,
 * two tutorial steps chain after opening and end by starting the level. Each exit plays the
 * out-animation and destroys the object after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIReady : MonoBehaviour {
	
	private Transform readyTrans;
	private LevelData currentLevelData;

	public  Transform targetList;
	public  Text targetType1;
	public  Text targetType2;
	public  Text taretNum1;
	public  Text taretNum2;
	public  Image TargetIcon1;
	public  Image TargetIcon2;
	private  Transform UI;
	private  Transform BackGround;

	public  GameObject NormalLevel;
	public  GameObject SpecialLevel;

	void Awake(){
		this.readyTrans=this.transform;
	}

	void Start () {
		ShowReadyUI();
		// Delay matches the 0.4 s scale-in from InUI, so the tutorial appears once the panel is
		// open.
		Invoke("ReadyTearcher_Step_2_4",0.4f);

	}
	/// <summary>
	/// Chain is step_2_4, then step_2_5, then TearcherStep2; each link is skipped once
	/// TearcherStep[1] is set.
	/// </summary>
	private void ReadyTearcher_Step_2_4(){
		if(!PlayData.TearcherStep[1]){
			MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial("step_2_4",ReadyTearcher_Step_2_5);
		}
	}
	private void ReadyTearcher_Step_2_5(){
		if(!PlayData.TearcherStep[1]){
			MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial("step_2_5",TearcherStep2);

		}
	}
	
	private void  GoGameClick()
	{
		// At least 5 strength is needed because ReadyToGame deducts 5; otherwise the strength
		// purchase popup opens and this screen stays.
		if(PlayData.Strength>=5){
			OutUI();
			// Timing: the 0.25 s out-tween ends, the game starts at 0.3 s, and the screen is
			// destroyed at 0.4 s.
			Invoke("ReadyToGame",0.3f);
			Invoke("CloseReadyUI",0.4f);
		}else{
			MonoBehaviourSingleton<ExternalUIController>.Instance.ShowPayMoney(PAYUIID.PayUIStrength);
		}
	}
	/// <summary>
	/// Records the tutorial step before clearing the overlay, then starts the level through the
	/// same strength check as the button.
	/// </summary>
	private void TearcherStep2(){
		if(!PlayData.TearcherStep[1]){
			PlayData.UpdateTearcherStep(1);
		}
		MonoBehaviourSingleton<UITutorialManager>.Instance.Clear();
		GoGameClick();
	}
	public void  OnClick(GameObject obj){
		switch(obj.name){
		  case "CloseReady":
				OutUI();
				Invoke("CloseReadyUI",0.3f);

			break;
		  case "BackHeroButton":
				OutUI();
				MonoBehaviourSingleton<ExternalUIController>.Instance.UIBack();
				Invoke("CloseReadyUI",0.3f);
				// Gift offer shows only when the server gift count is nonzero and the matching
				// gift flag is unset; BackPetButton does this with Gift3, BackToolButton offers
				// none.
				if(ServerData.GoToMainUI_GiftNum!=0&&!PlayData.Gift2){
					MonoBehaviourSingleton<ExternalUIController>.Instance.ShowPayMoney(PAYUIID.PayUIGift2);
				}
			break;
		  case "BackPetButton":
				OutUI();
				MonoBehaviourSingleton<ExternalUIController>.Instance.UIBack();
				MonoBehaviourSingleton<ExternalUIController>.Instance.ShowSelect("Pet_Button");
				Invoke("CloseReadyUI",0.3f);
				if(ServerData.GoToMainUI_GiftNum!=0&&!PlayData.Gift3){
					MonoBehaviourSingleton<ExternalUIController>.Instance.ShowPayMoney(PAYUIID.PayUIGift3);
				}
				
			break;
		 case "BackToolButton":
				OutUI();
				MonoBehaviourSingleton<ExternalUIController>.Instance.UIBack();
				MonoBehaviourSingleton<ExternalUIController>.Instance.ShowSelect("Tool_Button");
				Invoke("CloseReadyUI",0.3f);
			break;
		 case "GoGameButton":
		 		GoGameClick();
			break;
		}
	}
	
	private void  ReadyToGame()
	{
		MonoBehaviourSingleton<ExternalUIController>.Instance.UIStack.Clear();
		PlayData.UpdateStrength(-5);
		// SHOW_TIME stays true while stamina is coming back, so the stamina time is recorded only
		// by the start that begins the regain, and the regain already under way keeps its time.
		if(!ExternalUIController.SHOW_TIME){
			PlayData.UpdateStrengthTime(System.DateTime.Now);
			ExternalUIController.SHOW_TIME=true;
		}
		MonoBehaviourSingleton<ExternalUIController>.Instance.CheckInfoShow();
		// Set before GoToGame; UIMission and UIPause branch on this mode for the progress panel
		// and ending the level.
		PlayData.gameMode=PlayData.GameMode.LevelMode;
		MonoBehaviourSingleton<UIControl>.Instance.GoToGame();
		Statistics.StartLevel("Level"+PlayData.Level_Use.ToString());

	}
	private void CheckStarShow(Transform target,int count,bool show){
		for(int i=0;i<count;i++){
			target.GetChild(i).gameObject.SetActive(show);
		}
	}
	private void ShowReadyUI(){
		UI=this.readyTrans.Find("UI");
		BackGround=this.readyTrans.Find("back");
		BackGround.GetComponent<Image>().CrossFadeAlpha(0f, 0.01f, true);		
		// Level label is built around the 1-based Level_Use.
		UI.Find("LevelNum").GetComponent<Text>().text="第"+PlayData.Level_Use.ToString()+"关";
		Transform starList=UI.Find("StarGet");
		// All three stars are hidden, then the first Level_Star[Level_Use-1] are shown, so that
		// stored value must not exceed the star children.
		CheckStarShow(starList,3,false);
		CheckStarShow(starList,PlayData.Level_Star[PlayData.Level_Use-1],true);
		// Levels 1 to 6 count as Normal here: they activate SpecialLevel and get the title prefab
		// "UI/ExternalUI/Title_Level<n>" parented under it; higher levels show NormalLevel.
		bool Normal=PlayData.Level_Use<=6;
		NormalLevel.SetActive(!Normal);
		SpecialLevel.SetActive(Normal);
		if(Normal){
			Transform Title_LevelNum=GameObject.Instantiate(Resources.Load<GameObject>("UI/ExternalUI/Title_Level"+PlayData.Level_Use),SpecialLevel.transform).transform;
			// Scale and position are reset after parenting, then the title is anchored at (-12,
			// 24) in its parent.
			Title_LevelNum.localScale=Vector3.one;
			Title_LevelNum.localPosition=Vector3.zero;
			RectTransform LevelNumRect=Title_LevelNum.GetComponent<RectTransform>() as RectTransform;
			LevelNumRect.anchoredPosition3D=new Vector3(-12,24,0);
		}
		CheckMission(PlayData.Level_Use);
		InUI();

	}
	private void InUI(){
		UI.DOScale(1f,0.4f);
		BackGround.GetComponent<Image>().CrossFadeAlpha(0.7f, 0.5f, true);
	}
	public void OutUI(){
		BackGround.GetComponent<Image>().CrossFadeAlpha(0f, 0.2f, true);
		UI.DOScale(0f,0.25f);
	}
	private void CheckMission(int levelNum)
	{
		// Loaded from "Levels/Level<n>"; StarsPoint needs at least three entries because indexes 1
		// and 2 are read below.
		currentLevelData = Resources.Load<LevelData>("Levels/Level"+levelNum);
		MissionType targetType=currentLevelData.LevelMissionType;
		// Both icons share one sprite; a type without a case leaves them as they were.
		switch(targetType){
		  case MissionType.RunDistance:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Run;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;
		  case MissionType.GetScore:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Score;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;
		  case MissionType.CollectCoins:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Coins;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;
		case MissionType.CollectMagnet:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Magnet;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;

		 case MissionType.CollectShield:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Shield;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;
		 case MissionType.CollectSuperShield:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_SuperShield;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;
		case MissionType.CollectDoubleCoin:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_DoubleCoin;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;
		 case MissionType.CollectGiant:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Giant;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;
		 case MissionType.CollectJetpack:
			TargetIcon1.sprite=Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Jetpack;
			TargetIcon2.sprite=TargetIcon1.sprite;
			break;
		}
		// RunDistance gets one verb label and every other mission type shares the other.
		if(targetType.Equals(MissionType.RunDistance)){
			targetType1.text="奔跑";
			targetType2.text="奔跑";
		}else{
			targetType1.text="获得";
			targetType2.text="获得";
		}
		// Shown targets are the second and third star thresholds.
		taretNum1.text="x "+currentLevelData.StarsPoint[1]+";";
		taretNum2.text="x "+currentLevelData.StarsPoint[2]+";";

	}
	private void CloseReadyUI(){
		// Deactivating hides the screen at once, since Destroy removes the object only at the end
		// of the frame.
		this.readyTrans.gameObject.SetActive(false);
		Destroy(this.readyTrans.gameObject);
	}
}
