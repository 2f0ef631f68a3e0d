/*
 * Purchase popup whose product is chosen by its own GameObject name. ShowPayUI caches the root and
 * "UI" transforms and animates them in, so it must run before EndPayUI or EndPayUI will hit null
 * references. The Buy button sends the Pay request that matches the popup's name, guarded by
 * UIControl.Click_Buy. EndPayUI animates the popup out, resets the guard and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;


public class PayUIMoney : MonoBehaviourSingleton<PayUIMoney> {

	private Transform payUITrans;
	private Transform UI;


    static Dictionary<string, int> di;
	
	public void ShowPayUI(){
		payUITrans = transform;
		UI = payUITrans.Find ("UI");
		// Snaps the background to transparent and then fades it to 0.7, so the fade-in always
		// starts from zero.
		payUITrans.Find ("back").GetComponent<Image> ().CrossFadeAlpha (0.0f, 0.01f, true);
		UI.DOScale (1.0f, 0.3f).SetUpdate (true);
		payUITrans.Find ("back").GetComponent<Image> ().CrossFadeAlpha (0.7f, 0.35f, true);
	}
	
	public void EndPayUI(){
		payUITrans.Find ("back").GetComponent<Image> ().CrossFadeAlpha (0.0f, 0.35f, true);
		UI.DOScale (0.0f, 0.4f).SetUpdate (true);
		// In the menus, destruction waits 0.45 s so that the 0.4 s scale-out can finish. In game,
		// the popup is destroyed at once, right after CheckGameItem.
		if (!UIControl.ISGameUI) {
			MonoBehaviourSingleton<ExternalUIController>.Instance.CheckInfoShow ();
			UIControl.Click_Buy = false;
			
			
			// Auto Close
			Invoke ("ClosePayUI", 0.45f);
		} else {
			CheckGameItem();
			UIControl.Click_Buy = false;
			ClosePayUI();
		}
	}
	
	/// <summary>
	/// Separate handler for the max-level offer. It sends one fixed request whatever the popup's
	/// name.
	/// </summary>
	public void OnClickMaxLevel(GameObject obj){
		
		
		MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Click");
		
		switch(obj.name){
		case "Close_Button":
			EndPayUI();
			break;
		case "Buy_Button":
			if(!UIControl.Click_Buy){
				UIControl.Click_Buy = true;

                PayControl.jaro.Call("Pay", new object[]{"5512843", "012", 12});
			}
			break;
		}
	}

	// UI Control
	public void OnClick(GameObject obj){

		MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Click");

		switch(obj.name){

		case "Close_Button":

			EndPayUI();

			// After closing, switches to endless mode if that hop was requested.
			if (UIControl.IsGoEndLess){
				UIControl.IsGoEndLess = false;
				MonoBehaviourSingleton<ExternalUIController>.Instance.GoToEndLess();
			}
			
			break;

		    
		case "Buy_Button":
			if(!UIControl.Click_Buy){
				UIControl.Click_Buy = true;

				// Passes the popup's own transform rather than the button's, so the product
				// follows the popup's name.
				CheckClickBuy(transform);
			}

			break;
		}

	}

	private void CheckClickBuy(Transform trans){
		// Names must match exactly. A popup with an unlisted name sends nothing, while Click_Buy
		// stays set.
		switch(trans.name){

			case "PayUI_Coin":

                PayControl.jaro.Call("Pay", new object[]{"5512832", "001", 10});

				break;
			case "PayUI_Diamond":

                PayControl.jaro.Call("Pay", new object[]{"5512833", "002", 10});

				break;
			case "PayUI_Strength":

                PayControl.jaro.Call("Pay", new object[]{"5512849", "018", 2});
				break;



			case "PayUI_Gift_1":

                PayControl.jaro.Call("Pay", new object[]{"5512841", "010", 1});

				break;
			case "PayUI_Gift_2":

                PayControl.jaro.Call("Pay", new object[]{"5512850", "019", 29});

				break;
			case "PayUI_Gift_3":

                PayControl.jaro.Call("Pay", new object[]{"5512842", "011", 12});

				break;
			case "PayUI_Gift_4":

                PayControl.jaro.Call("Pay", new object[]{"5512857", "032", 29});

				break;

			case "PayUI_StartSkill_1":

                PayControl.jaro.Call("Pay", new object[]{"5512844", "013", 20});

				break;
			case "PayUI_StartSkill_2":

                PayControl.jaro.Call("Pay", new object[]{"5512846", "015", 15});
				break;
			case "PayUI_StartSkill_3":

                PayControl.jaro.Call("Pay", new object[]{"5512845", "014", 15});
				break;
		}
	}

	public void CheckGameItem(){

		// Only the three start-skill popups make UIGameReady refresh its item buttons.
		if(transform.name.Equals("PayUI_StartSkill_1") || transform.name.Equals("PayUI_StartSkill_2") || transform.name.Equals("PayUI_StartSkill_3")){
			MonoBehaviourSingleton<UIGameReady>.Instance.CheckButtonItem();
		}
	}
	public void ClosePayUI(){
		Destroy (transform.gameObject);
	}
}
