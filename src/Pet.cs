/*
 * Keeps the pet at a set offset from the player and triggers a pose every 20 to 30 seconds. Update
 * moves x and y, FixedUpdate moves z, and both write the same shared target position.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class Pet : SelfTransformMonoBehaviour {

	[SerializeField]
	private Vector3 _offsetToPlayer=new Vector3();
	[SerializeField]
	private float _moveSpeed=1f;

	[SerializeField]
	private float _moveSpeedZ = 1f;

	private Vector3 _targetPos;

	private Vector2 _doPosTime = new Vector2(20f,30f);

	public Animator PetAnimator;


	public void Awake()
	{
		if(PetAnimator==null)
		{
			PetAnimator = GetComponent<Animator>();
            PetAnimator.Play("win");
        }
        PetAnimator.Play("win");
    }

	void OnEnable()
	{
		StartCoroutine(DoPose());
	}

	IEnumerator DoPose()
	{
		while(enabled)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(_doPosTime.x,_doPosTime.y));
			PetAnimator.SetTrigger("DoPose");
		}
	}
		
	public void Update()
	{
		Vector3 playerPos = MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition ();
		// _moveSpeed is the Lerp fraction itself, so the default of 1 snaps x and y to the offset
		// point every frame.
		_targetPos.x = Mathf.Lerp (_targetPos.x,playerPos.x+_offsetToPlayer.x,_moveSpeed);
		_targetPos.y = Mathf.Lerp (_targetPos.y,playerPos.y+_offsetToPlayer.y,_moveSpeed);
		SelfTransform.position = _targetPos;
	}

	public void FixedUpdate()
	{
		Vector3 playerPos = MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition ();
		// A speed of 1 at a 0.02 s fixed step closes 2 percent of the z gap per step.
		_targetPos.z = Mathf.Lerp (_targetPos.z,playerPos.z+_offsetToPlayer.z,_moveSpeedZ*Time.fixedDeltaTime);
		SelfTransform.position = _targetPos;
	}

}
