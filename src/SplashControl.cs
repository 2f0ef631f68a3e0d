/*
 * Runs the start-up splash: a health notice is shown for five seconds, then a cover with one
 * random tip and a spine animation appears while build scene 1 loads in the background. The load
 * coroutine keeps scene activation off, so the fill bar and percentage reach 100% before the scene
 * switches. FillAmount is the shared value: ShowLoading advances it each frame, and loadScene
 * holds it against the real progress. ShowCover must run before loading starts, because it looks
 * up the bar and text that ShowLoading writes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class SplashControl : MonoBehaviour
{
    Transform CoverUI;
    Transform spineData;
    Transform LoadingBar;
    Text LoadingNum;
    float FillAmount;
    AsyncOperation async = null;
    void Awake()
    {
        Statistics.StartGame(UseChannelID.ChannelName);
    }

    void Start()
    {
        CoverUI = transform.Find("CoverUI");
        ShowHealthUI();
        // Invoke by method name: HideHealthUI runs five seconds later and then starts both the
        // cover and the load.
        Invoke("HideHealthUI", 5);
    }
    void ShowHealthUI()
    {
        transform.Find("HealthUI").gameObject.SetActive(true);  
    }
    void HideHealthUI()
    {
        transform.Find("HealthUI").gameObject.SetActive(false);
        ShowCover();
        StartLoadScene(); 
    }
    void StartLoadScene()
    {
        StartCoroutine(loadScene());
    }
    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(1);
        // With activation off, progress stops at 0.9 until allowSceneActivation is set true, which
        // is what ends the outer loop.
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            //约定progress值在小于0.9f的时候是处于加载当前场景中
            while (FillAmount < async.progress)
            {
                ShowLoading();
                yield return new WaitForEndOfFrame();
            }
            // ShowLoading adds whole frame times, so the bar can pass progress. This snaps it
            // back: with progress at 0.3, a bar at 0.35 returns to 0.3.
            FillAmount = async.progress;
            yield return new WaitForEndOfFrame();
        }

        // From 0.9 the bar rises one unit per second, so about 0.1 s, and ShowLoading clamps it to
        // exactly 1.
        while (FillAmount < 1f)
        {
            ShowLoading();
            yield return new WaitForEndOfFrame();
        }

        //当你需要加载的场显加载完成时，执行将场景挂起的操作，手动实现最后的场景激活操作
        async.allowSceneActivation = true;
    }
    void ShowLoading()
    {
        LoadingBar.GetComponent<Image>().fillAmount = FillAmount;
        float LoadNum = FillAmount * 100;
        LoadingNum.text = ((int)LoadNum) + "%";
        // Advancing by frame time makes the bar's speed independent of how fast the scene actually
        // loads.
        FillAmount += Time.deltaTime;
        if (FillAmount >= 1f)
        {
            FillAmount = 1f;
            LoadingBar.GetComponent<Image>().fillAmount = 1f;
            LoadingNum.text = "100%";
        }
    }

    public void ShowCover()
    {
        CoverUI.gameObject.SetActive(true);
        LoadingBar = CoverUI.Find("LoadingBar/LoadingBar_1");
        LoadingNum = CoverUI.Find("LoadingBar/LoadingNum").GetComponent<Text>();
        CoverUI.Find("LoadingBar/LoadingNum").GetComponent<Text>().text = "0";
        FillAmount = LoadingBar.GetComponent<Image>().fillAmount;
        LoadingBar.GetComponent<Image>().fillAmount = 0;
        FillAmount = 0;
        spineData = CoverUI.Find("Spine");
        Spine.AnimationState spine_reward = SpineControler.PlaySpineAnimatorThenStand(spineData.gameObject, 1, "chuxian",false);
        StartCoroutine(checkSpine());
        Transform TipsBg = CoverUI.Find("TipsBg");
        int TipsIndex = Random.Range(0, TipsBg.childCount);
        for (int i = 0; i < TipsBg.childCount; i++)
        {
            TipsBg.GetChild(i).gameObject.SetActive(TipsIndex==i);
        }
    }

    IEnumerator checkSpine()
    {
        yield return new WaitForSeconds(1.2f);
        SpineControler.PlaySpineAnimator(spineData.gameObject, 1f, "stand", true);   
    }
}
