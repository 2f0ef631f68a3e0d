/*
 * Runs the pause and settings panel: initPauseUI caches the panel transforms, syncs the shake,
 * quality and music sliders with PlayData and animates the panel in, and OnClick dispatches on the
 * clicked object's name. Continue, main-menu and close all end in CloseUI, which fades, shrinks
 * and then destroys the panel. initPauseUI must run before any click, since it sets pauseTrans and
 * UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPause : MonoBehaviourSingleton<UIPause> {
	private   Transform pauseTrans;
	private   Transform ShakeOffWith;
	private   Transform UI;
	
	public  void initPauseUI(){
		pauseTrans=this.transform;
		UI=this.pauseTrans.Find("UI");
		// Alpha drops to 0 almost instantly so the later tween to 0.5 fades in from clear.
		GameObjectDo.DoImageAlpha(pauseTrans.Find("bg"),0f,0.01f);
		UI.Find("ShakeSwitch").GetComponent<Slider>().value=PlayData.ShakeOpen?1f:0f;
		// Maps quality levels 1, 2, 3 to slider stops 0, 0.5, 1, the same stops OnClick snaps to.
		UI.Find("Quality").GetComponent<Slider>().value=(PlayData.Quality_Point-1)/2f;
		UI.Find("Music").GetComponent<Slider>().value=PlayData.MusicValume;
		GameObjectDo.DoTweenScale(UI,1f,0.3f);
		GameObjectDo.DoImageAlpha(pauseTrans.Find("bg"), 0.5f, 0.35f);
	}
	public void OnClick(GameObject obj){
		switch(obj.name){
		  case "MainButton":
			PlayData.CheckQuality();
			UIControl.BackToMain=true;
			// EndLevel runs only outside endless mode.
			if(!PlayData.gameMode.Equals(PlayData.GameMode.EndlessMode)){
				MonoBehaviourSingleton<LevelManager>.Instance.EndLevel();
			}
			MonoBehaviourSingleton<GameUIController>.Instance.CheckTry_GameEnd();
			UIControl.Back_Hero_Use=PlayData.Hero_Use;
			MonoBehaviourSingleton<UIControl>.Instance.GoToMain();
			CloseUI();
			MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameIdle);
			break;
		  case "ContinueButton":
			PlayData.CheckQuality();
			MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameResume);
			MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Click");
			pauseTrans.gameObject.SetActive(false);
			CloseUI();
			break;
		  case "Quality":
			Slider quality=obj.GetComponent<Slider>();

			// Snaps to the nearest of three stops: 0.62 falls in [0.3, 0.7), becomes 0.5 and
			// selects quality 2.
			if(quality.value<0.3f){
				quality.value=0f;
				PlayData.ChangeQuality(1);
			}else if(quality.value>=0.3f&&quality.value<0.7f){
				quality.value=0.5f;
				PlayData.ChangeQuality(2);
			}
			else{
				quality.value=1f;
				PlayData.ChangeQuality(3);
			}
			break;
		 case "Music":
			float musicValume=obj.GetComponent<Slider>().value;
			MonoBehaviourSingleton<SoundController>.Instance.SetVolume(musicValume);
			PlayData.UpdateMusicValume(musicValume);
			break;
		  case "ShakeSwitch":
			Slider Shake=obj.GetComponent<Slider>();
			
			// Below 0.5 turns shake off; anything else turns it on.
			if(Shake.value<0.5f){
				Shake.value=0f;
				PlayData.CheckShake(false);

			}
			else{
				Shake.value=1;
				PlayData.CheckShake(true);
			}
			break;
		  case "CloseSet":
			PlayData.CheckQuality();
			CloseUI();
			break;
		 default:
			Debug.Log(" Unknow Click ");
			break;
		}
	}
	private void CloseUI(){
		GameObjectDo.DoImageAlpha(pauseTrans.Find("bg"), 0, 0.25f);
		GameObjectDo.DoTweenScale(UI,0f,0.25f);
		// The 0.3 s delay lets the 0.25 s fade and scale tweens finish before destruction.
		Invoke("DestroyUI",0.3f);
	}
	private void DestroyUI(){
		Destroy(this.pauseTrans.gameObject);
	}


}
