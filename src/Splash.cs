/*
 * Exposes StartGame, which begins loading build scene index 1 asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    public void StartGame()
    {
        SceneManager.LoadSceneAsync(1);
    }
}
