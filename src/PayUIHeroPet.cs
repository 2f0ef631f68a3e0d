/*
 * Popup that offers to unlock one hero or pet. ShowPayHero and ShowPayPet hide both panels and
 * show the matching one. They show only the list child named by the id, record payID so Buy knows
 * which path to take, and animate the popup in. On Buy, the selected id is read from the in-game
 * or menu controller: id 2 is paid locally in diamonds, while listed ids go to PayControl.jaro's
 * "Pay" call. UIControl.Click_Buy blocks repeat purchases until OutUI clears it. Close checks the
 * UIControl flags in a fixed order to decide where to return, and only the first flag that is true
 * is acted on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PayUIHeroPet : MonoBehaviourSingleton<PayUIHeroPet> {

    /// <summary>
    /// None is the starting value, so a Buy press before either Show method runs only logs an
    /// error.
    /// </summary>
    public enum PAYID{
        None = 0,
        Hero = 1,
        Pet = 2
    }

	private Transform payUIHeroPet;

	private Transform Pay_Hero;
	private Transform Pay_Pet;

	private Transform UI;
	private Transform BackGround;

	private PAYID payID = PAYID.None;

	/// <summary>
	/// Refreshed on every Buy press from whichever controller is active.
	/// </summary>
	private int HeroUse = 0;
	private int PetUse = 0;
	
	#region Default

	void Awake() {
		// Unity calls only this hiding Awake, so the base class's Awake must be called explicitly.
		base.Awake ();

		payUIHeroPet = transform;

		// These lookups rely on the children "UI", "UI/Hero", "UI/Pet" and "back". If one is
		// missing, Find returns null and later calls throw.
		UI = payUIHeroPet.Find ("UI");

		Pay_Hero = UI.Find ("Hero");
		Pay_Pet = UI.Find ("Pet");

		BackGround = payUIHeroPet.Find ("back");

	}
	#endregion

	#region UI Click

	public void OnClick(GameObject obj){
		switch(obj.name){

		case "Close_Button":

            // The out-animation starts first. The flags below are then tested in order, and each
            // branch clears its own flag, except ISGameUI, which is left as it is.
            OutUI ();
			if(UIControl.ISSelectBack){
				UIControl.ISSelectBack = false;
				MonoBehaviourSingleton<ExternalUIController>.Instance.CheckBackStack();
				MonoBehaviourSingleton<ExternalUIController>.Instance.SelectUIBack();
			}else if(UIControl.ISHeroSwitch){
				UIControl.ISHeroSwitch = false;
				MonoBehaviourSingleton<UISelect>.Instance.ShowSelectItem("Hero_Button");
			}else if(UIControl.ISPetSwitch){
				UIControl.ISPetSwitch = false;
				MonoBehaviourSingleton<UISelect>.Instance.ShowSelectItem("Pet_Button");
			}else if(UIControl.ISToolSwitch){
				UIControl.ISToolSwitch = false;
				MonoBehaviourSingleton<UISelect>.Instance.ShowSelectItem("Tool_Button");
			}else if(UIControl.ISToMap){
				UIControl.ISToMap = false;

				MonoBehaviourSingleton<ExternalUIController>.Instance.StartToMap();


			}else if(UIControl.ISGameUI){
				// Resumes the paused game and returns the hero or pet trial that tryType names.
				MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameResume);
				if(GameUIController.tryType.Equals(TryType.Hero)){
					MonoBehaviourSingleton<GameUIController>.Instance.CheckHeroBackToTry();
				}else{
					MonoBehaviourSingleton<GameUIController>.Instance.CheckPetBacktoTry();
				}

				// Outside level mode, the endless trial restarts with PlayData.EneLessTryTime.
				if (!PlayData.gameMode.Equals(PlayData.GameMode.LevelMode)){
					
					MonoBehaviourSingleton<GameUIController>.Instance.CheckTryStart_EndLess(PlayData.EneLessTryTime);
				}
			}else if(UIControl.IsGoEndLess){
				UIControl.IsGoEndLess = false;
				MonoBehaviourSingleton<ExternalUIController>.Instance.GoToEndLess();
			}
			
			break;
		case "Buy_Button":

			// Click_Buy stays true after a Buy press, including when diamonds are short, so later
			// presses are ignored until OutUI resets it.
			if(!UIControl.Click_Buy){

				UIControl.Click_Buy = true;

				switch(payID){
				case PAYID.Hero:
					
					Pay_HeroUse();
					
					break;
				case PAYID.Pet:
					
					Pay_PetUse();
					
					break;
				default:
					
					Debug.Log(" PayUIHeroPet Error ");
					
					break;
				}
			}
			
			break;

		}

	}

	/// <summary>
	/// Maps a hero id to a fixed reward: ids 3, 6 and 7 add 4888, 6888 and 10888 coins, and ids 5
	/// and 8 add 68 and 88 diamonds. Any other id grants nothing.
	/// </summary>
	private void BuyHeroGift(int ID){
		switch(ID){
		case 3:
            PlayData.UpdateCoinNum(4888);
			break;
		case 5:
			PlayData.UpdateDiamond(68);
			break;
		case 6:
            PlayData.UpdateCoinNum(6888);
			break;
		case 7:
            PlayData.UpdateCoinNum(10888);
			break;
		case 8:
			PlayData.UpdateDiamond(88);
			break;
		}
		
	}

	private void ClosePay(){
		
		Destroy (payUIHeroPet.gameObject);
	}
	#endregion

	#region UI Pay
	public void ShowPayHero(int id){
		initPayUI ();

		payID = PAYID.Hero;

		Pay_Hero.gameObject.SetActive (true);

		Transform HeroList = Pay_Hero.Find ("HeroList");

		for (int i = 0; i < HeroList.childCount; i++) {
			HeroList.GetChild(i).gameObject.SetActive(false);
		}

		// Children are named in lowercase, "hero" plus the id, so id 3 shows "hero3". The pet list
		// uses "Pet" with a capital letter.
		HeroList.Find ("hero" + id.ToString ()).gameObject.SetActive(true);
		
		InUI ();

	}

	public void ShowPayPet(int id){
		initPayUI ();

		payID = PAYID.Pet;

		Pay_Pet.gameObject.SetActive (true);

		Transform PetList = Pay_Pet.Find ("PetList");
		
		for (int i = 0; i < PetList.childCount; i++) {
			PetList.GetChild(i).gameObject.SetActive(false);
		}

		PetList.Find ("Pet" + id.ToString ()).gameObject.SetActive(true);
		
		InUI ();
	}

	private void initPayUI(){
		Pay_Hero.gameObject.SetActive (false);
		Pay_Pet.gameObject.SetActive (false);

		// Snaps the background to transparent so that InUI's fade always starts from zero.
		BackGround.GetComponent<Image> ().CrossFadeAlpha (0.0f, 0.01f, true);
	}



	private void InUI(){
		UI.DOScale (1.0f, 0.3f).SetUpdate (true);
		BackGround.GetComponent<Image> ().CrossFadeAlpha (0.6f, 0.35f, true);
	}

	public void OutUI(){
		BackGround.GetComponent<Image> ().CrossFadeAlpha (0.0f, 0.2f, true);
		UI.DOScale (0.0f, 0.25f).SetUpdate (true);

		UIControl.Click_Buy = false;

		// Destroys the root after 0.2 s, once the background fade has finished.
		Invoke ("ClosePay", 0.2f);

	}
	#endregion

	#region Pay Manager
	
	private void Pay_HeroUse(){
		if (UIControl.ISGameUI){
			HeroUse = GameUIController.TryHero_Use;
		}else{
			HeroUse = MonoBehaviourSingleton<ExternalUIController>.Instance.Hero_Use;
		}
		//钻石购买
		
		if (HeroUse == 2){
			// Price for id 2 is row 1, level 0, which is the value copied from
			// Hero_NeedMoney_2[0], compared against the diamond balance.
			int NeedMoney = AdditionData.Hero_NeedMoney[HeroUse - 1,0];
			
			if (PlayData.Diamond >= NeedMoney){
				PlayData.UpdateDiamond(-NeedMoney);
								
				if (UIControl.ISGameUI){
					MonoBehaviourSingleton<GameUIController>.Instance.PayHeroLock();
				}else{
					MonoBehaviourSingleton<ExternalUIController>.Instance.PayHeroLock();
				}
				// When ServerData.NonePieceBuyUI is false, the popup stays open after a successful
				// purchase.
				if (ServerData.NonePieceBuyUI){
					MonoBehaviourSingleton<PayUIHeroPet>.Instance.OutUI();
				}
				
				PayControl.jaro.Call("TipPay", new object[]{"获得南宫遥角色*1 "});
			}else{
				PayControl.jaro.Call("TipPay", new object[]{"钻石不足!"});
			}
		}
		else{
			// Only ids 3, 5, 6, 7 and 8 are forwarded, each with its own fixed argument triple.
			// Any other id does nothing.
			switch(HeroUse){
			case 3:
				PayControl.jaro.Call("Pay", new object[]{"5512835", "004", 5});
				break;
				
			case 5:
				PayControl.jaro.Call("Pay", new object[]{"5512836", "005", 15});
				break;
				
			case 6:
				PayControl.jaro.Call("Pay", new object[]{"5512837", "006", 8});
				break;
				
			case 7:
				PayControl.jaro.Call("Pay", new object[]{"5512838", "007", 12});
				break;
				
			case 8:
				PayControl.jaro.Call("Pay", new object[]{"5512839", "008", 18});
				break;
			}
			
		}
		
	}
	
	private void Pay_PetUse(){
		
		if (UIControl.ISGameUI){
			PetUse = GameUIController.TryPet_Use;
		}else{
			PetUse = MonoBehaviourSingleton<UISelect>.Instance.Pet_Use;
		}
		

		if (PetUse == 2){
			
			// The pet path matches the hero one: the price for id 2 is Pet_NeedMoney[1, 0], copied
			// from Pet_NeedMoney_2[0].
			int NeedMoney = AdditionData.Pet_NeedMoney[PetUse - 1,0];
			
			if (PlayData.Diamond >= NeedMoney){
				PlayData.UpdateDiamond(-NeedMoney);
				
				if (UIControl.ISGameUI){
					MonoBehaviourSingleton<GameUIController>.Instance.PayPetLock();
				}else{
					MonoBehaviourSingleton<UISelect>.Instance.PayPetLock();
				}
				if (ServerData.NonePieceBuyUI){
					MonoBehaviourSingleton<PayUIHeroPet>.Instance.OutUI();
				}
				PayControl.jaro.Call("TipPay", new object[]{"获得宠物魅惑海神*1 "});
			}else{
				PayControl.jaro.Call("TipPay", new object[]{"钻石不足!"});
			}
			
		}
		else{
			// Only pet id 3 is forwarded. Any other id falls through with no action.
			switch(PetUse){
				
			case 3:
				PayControl.jaro.Call("Pay", new object[]{"5512848", "017", 10});
				break;
					
			default:
				break;
			}
			
		}
		
	}
	#endregion

}
