/*
 * Cycles the Text through TextArray at about five entries per second, wrapping back to the first
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingText : MonoBehaviour {

    public Text Loading;
    public string[] TextArray;

    float _index = 0;
    float speed = 5f;
	
	// Update is called once per frame
	void Update () {
        // The fractional index is rounded, so a value of 1.6 shows entry 2.
        Loading.text = TextArray[Mathf.RoundToInt(_index)];
        _index += speed * Time.deltaTime;
        if (_index > TextArray.Length - 1)
            _index = 0;
	}
}
