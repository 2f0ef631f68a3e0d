/*
 * Drives a reward box. On start it hides the game canvases and the main camera, switches to the
 * controller's camera, and spawns a box model plus either a coin or a diamond model under a Camera
 * object. The reward is credited at once. One second later the amount panel appears; clicking it
 * destroys the spawned models and the box, then opens the success UI.
 */
using UnityEngine;

using UnityEngine.UI;
public class UIBox : MonoBehaviour
{
    Transform boxTrans;
    Transform UI;
    Transform BackGround;
    Transform _Camera;
    int GiftNum;
    bool ISCOIN = false;
    void Start()
    {
        boxTrans = this.transform;
        initUIBox();
    }

    void initUIBox()
    {
        UI = boxTrans.Find("UI");
        // Camera is found two levels up, as a child of this box's grandparent.
        _Camera = boxTrans.parent.parent.Find("Camera");
        UI.gameObject.SetActive(false);
        boxTrans.parent.Find("GameUI").GetComponent<Canvas>().enabled = false;
        boxTrans.parent.Find("GameDataUI").GetComponent<Canvas>().enabled = false;
        Camera.main.GetComponent<Camera>().enabled= false;
        MonoBehaviourSingleton<GameUIController>.Instance.ShowCamera(true);
        GameObject GiftWhole = initBoxGift(Resources.Load<GameObject>(UISourse.Path_Box), _Camera, new Vector3(0, -1.2f,4));
        GiftWhole.transform.localEulerAngles = new Vector3(10, 155, -5);
        // Integer Random.Range excludes the upper bound, so 7 of the values 0–9 give coins: a 70%
        // chance.
        if (Random.Range(0, 10) < 7)
        {
            ISCOIN = true;
            GameObject GiftCoin = initBoxGift(Resources.Load<GameObject>(UISourse.Path_BoxCoin), _Camera, new Vector3(0, -1.4f, 0));
            GiftCoin.transform.localEulerAngles = Vector3.zero;
            // Coins range from 150 to 499 and diamonds from 3 to 9. Both are credited here, before
            // the player sees or clicks the panel.
            GiftNum = Random.Range(150, 500);
            PlayData.GiftNum = GiftNum;
            PlayData.UpdateCoinNum(GiftNum);
        }
        else {
            ISCOIN = false;
            GameObject GiftCoin = initBoxGift(Resources.Load<GameObject>(UISourse.Path_BoxDiamond), _Camera, new Vector3(0, -1.4f, 5));
            GiftCoin.transform.localEulerAngles = Vector3.zero;
            GiftNum = Random.Range(3, 10);
            PlayData.UpdateDiamond(GiftNum);
        }
        Invoke("ShowUIData", 1f);
    }
    void ShowUIData()
    {
        UI.gameObject.SetActive(true);
        UI.Find("Title/Coin").gameObject.SetActive(ISCOIN);
        UI.Find("Title/Diamond").gameObject.SetActive(!ISCOIN);
        UI.Find("Num").GetComponent<Text>().text =GiftNum.ToString();
    }
    public static GameObject initBoxGift(GameObject target, Transform parent, Vector3 position)
    {
        GameObject Gift = GameObject.Instantiate(target) as GameObject;
        Gift.transform.SetParent(parent);
        Gift.name = target.name;
        Gift.transform.localScale = target.transform.localScale;
        Gift.transform.localPosition = position;
        return Gift;
    }
    public void OnClick()
    {
        CloseUIBox();
        MonoBehaviourSingleton<GameUIController>.Instance.ShowSuccessUI();
    }
    void CloseUIBox()
    {
        boxTrans.gameObject.SetActive(false);
        // Destroy takes effect at the end of the frame, so the children stay in place and the
        // indices stay valid during the loop.
        for (int i = 0; i < _Camera.childCount; i++)
        {
            _Camera.GetChild(i).gameObject.SetActive(false);
            Destroy(_Camera.GetChild(i).gameObject);
        }
        Destroy(boxTrans.gameObject);
    }
}
