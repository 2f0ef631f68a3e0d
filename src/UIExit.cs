/*
 * Handles an exit dialog: exit clears the cache, saves PlayData and calls exit on PayControl.jaro;
 * back destroys the dialog.
 */
using UnityEngine;

public class UIExit : MonoBehaviour {
    public void OnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "ExitButton":
 
                GameObjectDo.ClearCache();
                PlayData.Save();
                PayControl.jaro.Call("exit");
				break;
            case "BackButton":
                CloseUI();
                break;
        }
    }

    void CloseUI()
    {
        Destroy(transform.gameObject);
    }
}
