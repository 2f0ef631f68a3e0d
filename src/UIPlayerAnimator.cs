/*
 * Cycles the Animator integer parameter Idle through 1 to 4, one step whenever more than five
 * seconds pass; OnIdleEnd sets it to 0 in between.
 */
using UnityEngine;

public class UIPlayerAnimator : MonoBehaviour {

    private float ChangeTime;
    private Transform trans;
    private Animator animator;
    private int Count;
    void Awake()
    {
        trans = this.transform;
    }

    void Start()
    {
        animator = this.transform.GetComponent<Animator>();
        ChangeTime = Time.timeSinceLevelLoad;
        Count = 1;
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad - ChangeTime > 5f)
        {
            // Example: Count 4 becomes 5 and wraps to 1, so the values sent run 2, 3, 4, 1, 2.
            Count += 1;
            if (Count > 4)
                Count = 1;
            ChangeTime = Time.timeSinceLevelLoad;
            CheckAnimator(Count);
        }
    }

    void CheckAnimator(int id)
    {
        animator.SetInteger("Idle", Count);
    }

    public void OnIdleEnd()
    {
        animator.SetInteger("Idle", 0);
    }
}
