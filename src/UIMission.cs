/*
 * Drives the in-game mission display: a progress bar split into three star segments, the mission's
 * target icon and numbers, and a popup of collected special words. initProgressUI and
 * initMissionTarget fill the progress panel, then ShowProgressBar turns raw progress into a fill
 * amount. In endless mode the panel is hidden and left untouched. ShowCollectWords reveals the
 * popup and schedules HideCollectWords.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIMission : MonoBehaviourSingleton<UIMission> {
	private   Transform gameUI;
	public  Transform ProgressUI;
	public  Transform MissionTarget;
	public  Transform ProgressBar;
	public  Transform SpecialCollect;
	
	/// <summary>
	/// Fill fractions where the first, second and third star thresholds sit on the bar;
	/// ShowProgressBar indexes it by starNum, so starNum must be 0 to 2.
	/// </summary>
	private float[] StarValue= new float[]{0.4f,0.7f,1};
	
	
	
	void Awake(){
		this.gameUI=this.transform;
	}

	public  void initMissionUI(){
		SpecialCollect.gameObject.SetActive(false);
	}
	public void initProgressUI(int missionTarget1,int missionTarget2,int missionTarget3){
		if(PlayData.gameMode==PlayData.GameMode.EndlessMode){
			ProgressUI.gameObject.SetActive(false);
			return;
		}
		ProgressUI.gameObject.SetActive(true);
		ProgressBar.GetComponent<Image>().fillAmount=0;
		ProgressUI.Find("num_1").GetComponent<Text>().text=missionTarget1.ToString();
		ProgressUI.Find("num_2").GetComponent<Text>().text=missionTarget2.ToString();
		ProgressUI.Find("num_3").GetComponent<Text>().text=missionTarget3.ToString();
			}
	public void initMissionTarget(MissionType type){
		Sprite missionImg;
		// Every case reads a sprite off the ResourseImage component of the prefab at
		// "UI/ResourseImage"; unlisted types fall back to the run icon.
		switch(type){
		case MissionType.RunDistance:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Run;
			break;
		case MissionType.GetScore:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Score;
			break;
		case MissionType.CollectMagnet:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Magnet;
			break;
		case MissionType.CollectDoubleCoin:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_DoubleCoin;
			break;
		case MissionType.CollectGiant:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Giant;
			break;
		case MissionType.CollectJetpack:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Jetpack;
			break;
		case MissionType.CollectShield:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Shield;
			break;
		case MissionType.CollectSuperShield:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_SuperShield;
			break;
		case MissionType.CollectCoins:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Coins;
			break;
		case MissionType.CollectPowerUps:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_PowerUps;
			break;
		default:
			missionImg = Resources.Load<GameObject> ("UI/ResourseImage").GetComponent<ResourseImage>().Mission_Run;
			break;
		}
		ProgressUI.Find("TargetIcon").GetComponent<Image>().sprite=missionImg;
		}
	/// <summary>
	/// Segment starNum spans StarValue[starNum-1] (0 for the first) to StarValue[starNum] as
	/// progress goes from lastTarget to target.
	/// </summary>
	public void ShowProgressBar(float progress,float target,int starNum,float lastTarget){
		float showValue;
		if(starNum==0){
			// For starNum 0, progress 50 of target 100 gives 0.5 × 0.4 = 0.2.
			showValue=(progress/target)*StarValue[starNum];

		}else{
			// For starNum 1, lastTarget 100, target 200, progress 150: (50/100) × (0.7 − 0.4) +
			// 0.4 = 0.55.
			showValue=(progress-lastTarget)/(target-lastTarget)*(StarValue[starNum]-StarValue[starNum-1])+StarValue[starNum-1];

		}

		ProgressBar.GetComponent<Image>().fillAmount=showValue;
		}
	public void ShowCollectWords(){
		SpecialCollect.gameObject.SetActive(true);
		// Child i shows only when PlayData.SpecialCollect[i] is set, so that array needs at least
		// childCount entries; switching each child off first clears words left from an earlier
		// call.
		for(int i=0;i<SpecialCollect.childCount;i++){
			SpecialCollect.GetChild(i).gameObject.SetActive(false);
			if(PlayData.SpecialCollect[i]){
				SpecialCollect.GetChild(i).gameObject.SetActive(true);
			}
		}
		// Hides the words two seconds after the last call; an earlier timer is cancelled.
		CancelInvoke("HideCollectWords");
		Invoke("HideCollectWords",2f);
	}
	/// <summary>
	/// Called by name through Invoke, so renaming it silently stops the timer.
	/// </summary>
	public void HideCollectWords(){
		SpecialCollect.gameObject.SetActive(false);
	}
}
