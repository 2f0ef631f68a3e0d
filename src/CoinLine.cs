using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A spline of coin positions, worked out in Awake and spawned as pooled coins under this line's
/// parent.
/// </summary>
public class CoinLine : SelfTransformMonoBehaviour, ISpawner
{
	//line type
	[Header("金币线类型")]
	public LineType CoinLineType;
	//line control nodes
	[Header("金币线节点")]
	public List<Vector3> CoinLineNodes = new List<Vector3>() {
		Vector3.forward,
		Vector3.forward * 10f
	};
	//generate curve
	[HideInInspector]
	public SplineInterpolator MSplineInterpolator = new LinearInterpolator();
	//store result points
	protected List<Vector3> CoinPointList = new List<Vector3>();
	// To determine whether to use the coin lines.
	//绑定金币线的Spwan类型
	public bool IsFlyCoinLine = false; //分段投掷
	//If exists, do not distinguish whether you use buff
	[Header("独立金币线，不受ItemSetting金币距离影响")]
	public bool IsIndependentSpace = false; //true就代表独立，就不进行ItemSetting控制COINSSPACE
	//For independent coin lines
	public float CoinSpce = 2f;
	//Calculate the coin position in advance

	void Awake()
	{
		// Points are local offsets. Unless the line is independent, ItemSetting.Instance must
		// exist by Awake.
		CalculateCoinPoint();
	}
	//Spawn Coin
	public void SpawnCoins()
	{

		for (int i = 0; i < CoinPointList.Count; i++) {
			// A shared static rotation, so each coin turns 30 degrees more than the one before,
			// continuing across all lines.
			_quaternion.eulerAngles += Vector3.up * 30;
			PoolManagerHandler.Instance.SpawnCoin(SelfTransform.position + CoinPointList[i], _quaternion, SelfTransform.parent);
		}
		//If in the fly mode, the coins and obstacles on the path will be reset accroding to stage length, ignored the recycle
		if (!IsFlyCoinLine) {
			// Normal lines hand themselves back to the pool right after placing coins. The coins
			// stay, parented to the producer.
			PoolManagerHandler.Instance.RecycleCoinLine(SelfTransform);
		}
	}

	//calculate all coin positions in this line and save to a list.
	public void CalculateCoinPoint()
	{
		CoinPointList.Clear();
		//In the number of controlled coins pass throught the distance between the node decision. 
		for (int j = 0; j < CoinLineNodes.Count - 1; j++) {
			float distance = Vector3.Distance(CoinLineNodes[j], CoinLineNodes[j + 1]);
			// Example: nodes 9 apart with spacing 2 give count 4, step 0.25 and points at 0, 0.25,
			// 0.5 and 0.75. The end of a segment is left to the next one, so the last node gets no
			// coin.
			int count = (int)(distance / (IsIndependentSpace ? CoinSpce : ItemSetting.Instance.CoinSpace));
			// If a segment is shorter than the spacing, count is 0, the step is infinity and only
			// the segment start is added.
			float progressStep = 1f / count;
			float p = 0.0f;
			while (p < 1.0f) {
				CoinPointList.Add(MSplineInterpolator.InterpolateVector(p, j, false, CoinLineNodes, 0));
				p += progressStep;
			}
		}
	}

	public void OnSpawned()
	{
		SpawnCoins();
	}

	public void OnDespawned()
	{
	}

	static Quaternion _quaternion = Quaternion.identity;
}
