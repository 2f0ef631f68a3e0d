/*
 * Keeps one randomly chosen background, activating it and destroying the others. When MoveBG is
 * set, the game-start event begins a coroutine that slides the local position toward
 * TargetPosition at Speed units per second. The coroutine pauses while the time scale is near zero
 * and ends on arrival.
 */
using System.Collections;
using UnityEngine;

public class BackgroundChooser : SelfTransformMonoBehaviour
{
	public bool MoveBG;
	public Vector3 TargetPosition;
	public float Speed;
	public GameObject[] BackgroundGameObjects = new GameObject[3];
	public void Awake()
	{
		if (this.BackgroundGameObjects != null)
		{
			// Integer Random.Range excludes the upper bound, so every index can be picked; the
			// array must not be empty.
			int chosen = UnityEngine.Random.Range(0, this.BackgroundGameObjects.Length);
			this.BackgroundGameObjects[chosen].SetActive(true);
			for (int i = 0; i < this.BackgroundGameObjects.Length; i++)
			{
				if (chosen != i)
				{
					UnityEngine.Object.Destroy(this.BackgroundGameObjects[i]);
				}
			}
		}
		if (this.MoveBG)
		{
			MonoBehaviourSingleton<GameController>.Instance.OnGameStartEvent += this.StartMove;
		}
	}
	private void StartMove()
	{
		base.StartCoroutine(this.MoveBg());
	}
	private IEnumerator MoveBg()
	{
		while (true)
		{
			if (Time.timeScale > Mathf.Epsilon)
			{
				this.SelfTransform.localPosition = Vector3.MoveTowards(this.SelfTransform.localPosition, this.TargetPosition, this.Speed * Time.deltaTime);
				if (this.SelfTransform.localPosition == this.TargetPosition)
				{
					yield break;
				}
			}
			yield return null;
		}
	}
}
