/*
 * Stays disabled until the game-start event, then slides its local position toward TargetPosition
 * at Speed units per second. It holds still while the time scale is near zero and disables itself
 * on arrival.
 */
using UnityEngine;

public class CamTargetMovement : SelfTransformMonoBehaviour
{
	public Vector3 TargetPosition;
	public float Speed;
	private Vector3 startpos;
	public void Awake()
	{
		base.enabled = false;
		this.startpos = base.transform.position;
		MonoBehaviourSingleton<GameController>.Instance.OnGameStartEvent += this.StartMove;
	}
	private void StartMove()
	{
		base.enabled = true;
		this.startpos = base.transform.position;
		this.SelfTransform.position = this.startpos;
	}
	private void Update()
	{
		if (Time.timeScale > Mathf.Epsilon)
		{
			this.SelfTransform.localPosition = Vector3.MoveTowards(this.SelfTransform.localPosition, this.TargetPosition, this.Speed * Time.deltaTime);
			if (this.SelfTransform.localPosition == this.TargetPosition)
			{
				base.enabled = false;
			}
		}
	}
}
