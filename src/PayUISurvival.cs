/*
 * Revive popup. Start caches its child transforms, hides every list entry, and then shows either a
 * free revive or a paid one. The revive is free during the unfinished tutorial step 5, or once
 * when the player data's auto-revive flag is active. Otherwise it is paid, and a death statistic
 * is logged. Close moves on to the failure, box or success screen, Buy sends a Pay request, and
 * Free sets GameState.GameRevive. Every exit goes through UIOut, which clears Click_Buy and
 * destroys the popup after 0.3 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PayUISurvival : MonoBehaviourSingleton<PayUISurvival> {

    private Transform SurvivalUI;
    private Transform UI;
    private Transform BackGround;
    private Transform List;

    private Transform CloseButton;
    private Transform BuyButton;
    private Transform FreeButton;


    void Awake() {
        // Cached in Awake so that InitSurvival, called from Start, can find the children.
        SurvivalUI = transform;
    
    
    }


	void Start(){
		
		InitSurvival ();

		ShowSurvival ();
	}
    #region Init UI
	
	public void InitSurvival(){
		
		UI = SurvivalUI.Find ("UI");
		
		BackGround = SurvivalUI.Find ("back");
		BackGround.GetComponent<Image> ().CrossFadeAlpha (0.0f, 0.01f, true);
		
		List = UI.Find ("List");
		
		for (int i = 0; i < List.childCount; i++) {
			List.GetChild(i).gameObject.SetActive(false);
		}
		
		CloseButton = UI.Find ("Button/Close_Button");
		FreeButton = UI.Find ("Button/Free_Button");
		BuyButton = UI.Find ("Button/Buy_Button");

	}
	
	private void ShowSurvival(){
		
		// TearcherStep[5] being false means tutorial step 5 is not done. The tutorial callback
		// FressSurvival revives the player and marks the step done, so this free path happens only
		// once.
		if(!PlayData.TearcherStep[5]){
			ShowFreeSurvival ();
			MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial("step_6_1",FressSurvival);
		}else{

			if(SingletonObject<PlayerDataManager>.Instance.IsActiveAutoRevive()){

				// Clearing the flag makes each activation grant exactly one free revive.
				SingletonObject<PlayerDataManager>.Instance.DisActiveAutoRevive();

				ShowFreeSurvival();
			} else {
				ShowBuySurvival ();
			}
		}
		
		UIIN ();
	}
	#endregion
	#region UI
	private void ShowBuySurvival(){
		
		FreeButton.gameObject.SetActive (false);
		
		CloseButton.gameObject.SetActive (true);
		
		BuyButton.gameObject.SetActive (true);
		
		List.Find ("Pay_Revive").gameObject.SetActive (true);
		
		if (PlayData.gameMode.Equals(PlayData.GameMode.LevelMode)){
			// The event name carries the level number, for example Level_Use 3 gives "Level3".
			Statistics.DeadEvent("Level" + PlayData.Level_Use.ToString());
		}else{
			Statistics.DeadEvent("Level_EndLess");
		}
	}
	
	private void ShowFreeSurvival(){
		
		FreeButton.gameObject.SetActive (true);
		
		CloseButton.gameObject.SetActive (false);
		
		BuyButton.gameObject.SetActive (false);
		
		List.Find ("Free_Revive").gameObject.SetActive (true);
		
		if(!PlayData.TearcherStep[5]){
			// The head image is hidden while the tutorial runs.
			List.Find ("Free_Revive/head").gameObject.SetActive (false);
		}
	}
	#endregion
	#region UI Control
	public void OnClick(GameObject obj){
		
		switch(obj.name){
		case "Close_Button":
			
			UIOut ();
			// Level mode ends in failure. In endless mode, the box screen appears when boxes were
			// collected, and the success screen appears otherwise.
			if (PlayData.gameMode.Equals (PlayData.GameMode.LevelMode)) {
				MonoBehaviourSingleton<GameUIController>.Instance.ShowFailedUI ();
			} else {
				if (SingletonObject<PlayerDataManager>.Instance.GetBoxCount () > 0) {
					MonoBehaviourSingleton<GameUIController>.Instance.ShowUIBox ();
				} else {
					MonoBehaviourSingleton<GameUIController>.Instance.ShowSuccessUI ();
				}
			}
			
			break;
		case "Buy_Button":
			
			if(!UIControl.Click_Buy){
				
				UIControl.Click_Buy = true;

                PayControl.jaro.Call("Pay", new object[]{"5512840", "009", 2});

			}
			
			break;
		case "Free_Button":
			
			UIOut ();
			MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameRevive);
			break;
		}
	}
	
	
	private void FressSurvival(){
		UIOut ();
		MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameRevive);
		MonoBehaviourSingleton<UITutorialManager>.Instance.Clear ();
		PlayData.UpdateTearcherStep (5);
	}
	
	private void CloseUI(){
		Destroy (SurvivalUI.gameObject);
		
	}
	
	private void UIIN(){
		
		// Unlike the other popups, these tweens have no SetUpdate(true), so they follow
		// Time.timeScale.
		UI.DOScale (1.0f, 0.3f);
		
		BackGround.GetComponent<Image> ().CrossFadeAlpha (0.5f, 0.35f, true);

	}
	
	public void UIOut(){
		
		BackGround.GetComponent<Image> ().CrossFadeAlpha (0.0f, 0.2f, true);
		UI.DOScale (0.0f, 0.2f);

		UIControl.Click_Buy = false;

		// The 0.3 s delay outlasts both 0.2 s animations before the popup is destroyed.
		Invoke ("CloseUI", 0.3f);
		
	}
	#endregion
    
}
