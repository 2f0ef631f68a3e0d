/*
 * Keeps its GameObject alive across scene loads by passing it to Unity's DontDestroyOnLoad in
 * Awake.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
