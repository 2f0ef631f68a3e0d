/*
 * Tracks active enemies in one list; adding never checks for duplicates, removal drops one match,
 * and the getter returns the list itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviourSingleton<EnemyManager> {

	List<Enemy> Enemies = new List<Enemy>();

	public void AddActiveEnemy(Enemy enemy)
	{
		Enemies.Add(enemy);
	}

	public void RemoveActiveEnemy(Enemy enemy)
	{
		if(Enemies.Contains(enemy))
		{
			Enemies.Remove(enemy);
		}
	}

	public List<Enemy> GetActiveEnemies()
	{
		return Enemies;
	}



}
