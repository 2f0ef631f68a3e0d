/*
 * Plays run once at start, then plays win on the Animator every three seconds, timed from level
 * load.
 */
using UnityEngine;
using Rallefen.Utils.Singleton;

public class UIModeController : MonoBehaviour {

    private Animator animator;
    private float time;
    private Transform petTrans;
    void Awake()
    {
        petTrans = this.transform;
    }

	void Start () {
        animator = this.transform.GetComponent<Animator>();
        ShowPetRun();
        time = Time.timeSinceLevelLoad;
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad - time >= 3f)
        {
            // Resetting the mark to now spaces the next win three seconds after this one.
            time = Time.timeSinceLevelLoad;
            ShowPetRandom();
        }
    }

    void ShowPetRandom()
    {
        animator.Play("win");
    }

    void ShowPetRun()
    {
        animator.Play("run");
    }
}
