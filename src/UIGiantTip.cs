/*
 * A tip panel whose back button sets the game state to GameResume and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGiantTip : MonoBehaviourSingleton<UIGiantTip> {

    public void OnClick(GameObject obj)
    {
        switch (obj.name)
        {
                
            case "BackButton":
                MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameResume);
                CloseTip();
                break;
        }
    }
    void CloseTip()
    {
        Destroy(transform.gameObject);
    }
}
