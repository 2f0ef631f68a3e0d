/*
 * While the jetpack is on, keeps one randomly chosen coin line from the pool ahead of the player;
 * the jetpack ending or the game going idle returns it to the pool and forgets it.
 */
using UnityEngine;
using System;

public class FlyCoinManager : MonoBehaviourSingleton<FlyCoinManager> {

	private FlyCoinLineProducer _flyCoinLineProducer;
	public float OffsetToPlayer = 50f;
	public string[] Coinlines = {"Coins_fly_001", "Coins_fly_002", "Coins_fly_003"};


	void Awake()
	{
		base.Awake ();
		MonoBehaviourSingleton<PlayerController>.Instance.OnJetpackEvent += SpawnCoins;
		MonoBehaviourSingleton<PlayerController>.Instance.EndJetpackEvent += RecycleCoins;
		MonoBehaviourSingleton<GameController>.Instance.OnGameIdleEvent += RecycleCoins;
	}



	void SpawnCoins()
	{

		// The line is placed on the forward axis at player z plus OffsetToPlayer, with x and y at
		// zero; player z 200 with the default 50 gives z 250.
		Transform coinLine = PoolManagerHandler.Instance.GetCoinLinesPool().Spawn
			(Coinlines[UnityEngine.Random.Range(0,Coinlines.Length)],(MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition().z+OffsetToPlayer)*Vector3.forward
				,Quaternion.identity,transform);
		_flyCoinLineProducer = coinLine.GetComponent<FlyCoinLineProducer>();
		if(_flyCoinLineProducer!=null)
		{
			_flyCoinLineProducer.Produce(false);
		}
		else
		{
			Debug.LogError("FlyCoinLineProducer is null,please check it again!");
		}

	}

	void RecycleCoins()
	{
		if(_flyCoinLineProducer!=null)
		{
			_flyCoinLineProducer.Recycle();
			PoolManagerHandler.Instance.RecycleCoinLine(_flyCoinLineProducer.transform);
			// Cleared so a second end event finds nothing to recycle.
			_flyCoinLineProducer = null;
		}
	}
}
