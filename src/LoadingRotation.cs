/*
 * Spins the loading background each frame and, three seconds after Start, begins loading build
 * scene index 1 asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingRotation : MonoBehaviour
{

    public GameObject LoadinBg;
    void Start()
    {
        Invoke("StartGame", 3f);
    }

    void Update()
    {
        LoadinBg.transform.Rotate(Vector3.forward * -10);
    }

    void StartGame()
    {
        SceneManager.LoadSceneAsync(1);
    }
}
