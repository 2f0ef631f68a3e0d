/*
 * Shows buff timers. Each supported ItemType has a fixed child slot whose "cd" image fill shows
 * its progress. initBuffUI must run first, because it caches the transform that the other methods
 * use.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIToolBuff : MonoBehaviourSingleton<UIToolBuff> {
    Transform buff;


    public void initBuffUI(){
        buff = this.transform;
        for(int i = 0 ; i < buff.childCount ; i++){
            buff.GetChild(i).Find("cd").GetComponent<Image>().fillAmount = 1f;
            buff.GetChild(i).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Only updates the fill; the slot stays hidden until StartBuffItem activates it. Types without
    /// a slot are ignored.
    /// </summary>
    public void ShowBuffItem(ItemType type, float value){
        Transform useItem;
        int id = CheckBuffID(type);
        if(id >= 0){
            useItem = buff.GetChild(id);
            useItem.Find("cd").GetComponent<Image>().fillAmount = value;
        }
    }


    /// <summary>
    /// Hides the slot but keeps its fill. Only initBuffUI resets the fills to 1.
    /// </summary>
    public void EndBuffItem(ItemType type){
        int id = CheckBuffID(type);
        if(id >= 0){
            buff.GetChild(id).gameObject.SetActive(false);
        }
    }

    public void StartBuffItem(ItemType type){
        int id = CheckBuffID(type);
        if(id >= 0){
            buff.GetChild(id).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns -1 for Coin, Accelerator, JumpPad and None, and every caller checks for that and
    /// skips.
    /// </summary>
    public int CheckBuffID(ItemType type){
        switch(type){
            case ItemType.Magnet :
                return 0;
            case ItemType.DoubleCoin :
                return 1;
            case ItemType.SuperShield :
                return 2;
            case ItemType.Jetpack :
                return 3;
            case ItemType.Giant :
                return 4;
            case ItemType.Shield :
                return 5;
            default :
                return -1;
        }
    }
}
