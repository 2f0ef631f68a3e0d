/*
 * Looks up, and despawns into, the named spawn pools for enemies, items, coin lines, damage and
 * particles, plus one pool per registered world type. Init finds or loads the Pools root and gives
 * it to WorldManager, Start fetches the fixed pools by name, and worlds register theirs through
 * AddWorld. Most recycle calls despawn into the pool's own group; damage and particles use the
 * plain despawn.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class PoolManagerHandler : MonoBehaviourSingleton<PoolManagerHandler> {


	public Transform PoolTransform;

	SpawnPool _enemyPool;
	SpawnPool _itemsPool;
	SpawnPool _coinLinesPool;
	SpawnPool _damagePool;
	SpawnPool _particlePool;


	Dictionary<WorldType,SpawnPool> _worldPoolDictionary = new Dictionary<WorldType, SpawnPool>();



	public void Init()
	{
		GameObject pools = GameObject.Find("Pools");

		if(pools!=null)
		{
			PoolTransform = pools.transform;
		}
		else
		{
			PoolTransform = Instantiate(Resources.Load<Transform>("Pools")) as Transform;
		}

		// Renamed so that a loaded clone, otherwise named with a (Clone) suffix, is found by
		// GameObject.Find next time.
		PoolTransform.name = "Pools";

		MonoBehaviourSingleton<WorldManager>.Instance.SetPool(PoolTransform);
	}

	// Use this for initialization
	void Start () 
	{
		// A missing pool name stops the remaining lookups and is only logged, so every later field
		// stays null.
		try
		{
			_enemyPool = PoolManager.Pools["Enemy"];
			_itemsPool = PoolManager.Pools["BonusItems"];
			_coinLinesPool = PoolManager.Pools["CoinLine"];

			_damagePool = PoolManager.Pools["Damage"];
			_particlePool = PoolManager.Pools["Particle"];

		}
		catch(System.Exception e)
		{
			Debug.Log(e);
		}

	}

	public void AddWorld(WorldType worldType,SpawnPool spawnPool)
	{
		// Removing first lets a world type be registered again without Dictionary.Add throwing on
		// a duplicate key.
		RemoveWorld(worldType);

		_worldPoolDictionary.Add(worldType,spawnPool);
	}

	public void RemoveWorld(WorldType worldType)
	{
		if(_worldPoolDictionary.Count>0&&_worldPoolDictionary.ContainsKey(worldType))
		{
			_worldPoolDictionary.Remove(worldType);
		}
	}




	public SpawnPool GetEnemySpawnPool()
	{
		return _enemyPool;
	}

	public SpawnPool GetItemSpawnPool()
	{
		return _itemsPool;
	}

	public SpawnPool GetCoinLinesPool()
	{
		return _coinLinesPool;
	}
	public SpawnPool GetObstacleSpawnPool(WorldType worldType)
	{
		return GetWorldSpawnPool(worldType);
	}

	public SpawnPool GetWorldSpawnPool(WorldType worldType)
	{
		// Indexes directly, so an unregistered world type throws KeyNotFoundException, unlike
		// RecycleWorldMesh, which checks first.
		return _worldPoolDictionary[worldType];
	}

	public SpawnPool GetDamageSpawnPool()
	{
		return _damagePool;
	}

	public SpawnPool GetParticlePool()
	{
		return _particlePool;
	}




	public void SpawnCoin(Vector3 pos,Quaternion rotation,Transform parent)
	{
		_itemsPool.Spawn("Coin",pos,rotation,parent);
	}

	public void RecycleCoin(Transform coin)
	{
		RecycleItem(coin);
	}

	public void RecyclePowerUp(Transform trans)
	{
		RecycleItem(trans);
	}


	public void RecycleItem(Transform item)
	{
		_itemsPool.Despawn(item,_itemsPool.group);
	}


	public void RecycleCoinLine(Transform coinLine)
	{
		_coinLinesPool.Despawn(coinLine,_coinLinesPool.group);
	}

	public void RecycleEnemy(Transform enemy)
	{
		_enemyPool.Despawn(enemy,_enemyPool.group);
	}

	public void RecycleObstacle(Transform obstacle,WorldType worldType)
	{


		RecycleWorldMesh(obstacle,worldType);
	}


	public void RecycleWorldMesh(Transform obstacle,WorldType worldType)
	{
		// Objects of an unregistered world type are left as they are.
		if(_worldPoolDictionary.ContainsKey(worldType))
		{
			_worldPoolDictionary[worldType].Despawn(obstacle,_worldPoolDictionary[worldType].group);;
		}
	}


	public void RecycleDamage(Transform damage)
	{
		_damagePool.Despawn(damage);
	}

	public void RecycleParticle(Transform particle)
	{
		_particlePool.Despawn(particle);
	}


}
