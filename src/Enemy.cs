/*
 * Base for enemies that register with EnemyManager when spawned and unregister when despawned,
 * with despawning also setting None. SetState records the new state and runs the matching hook for
 * Born, Appear, Dead, Attack and RunAway, while Idle, WaitForAttack and None are only recorded.
 * Update skips all behaviour while the game controller is missing or paused or the player is dead,
 * and otherwise calls EnemyUpdate.
 */
using System;
using UnityEngine;

public abstract class Enemy : SelfTransformMonoBehaviour, ISpawner, IDamageable
{
	public enum EnemyState
	{
		None,
		Born,
		Idle,
		Appear,
		Dead,
		Attack,
		RunAway,
		WaitForAttack
	}
	public int InitialHp = 1;
	public int Hp = 1;
	[HideInInspector]
	public Animator EnemyAnimator;
	protected Enemy.EnemyState CurrentState = Enemy.EnemyState.Idle;
	[Space(10f), Range(3f, 50f)]
	public float AppearDis;
	[Range(1f, 10f)]
	public float AttackDis;
	public void Awake()
	{
	}
	public void SetState(Enemy.EnemyState state)
	{
		this.CurrentState = state;
		switch (state)
		{
		case Enemy.EnemyState.Born:
			this.OnBorn();
			break;
		case Enemy.EnemyState.Idle:
			break;
		case Enemy.EnemyState.Appear:
			this.OnAppear();
			break;
		case Enemy.EnemyState.Dead:
			this.OnDead();
			break;
		case Enemy.EnemyState.Attack:
			this.OnAttack();
			break;
		case Enemy.EnemyState.RunAway:
			this.OnRunAway();
			break;
		case Enemy.EnemyState.WaitForAttack:
			break;
		}
	}
	public void Update()
	{
		// Checked in this order, so a missing GameController returns before the player singleton
		// is touched.
		if (MonoBehaviourSingleton<GameController>.Instance == null || MonoBehaviourSingleton<GameController>.Instance.IsGamePaused || MonoBehaviourSingleton<PlayerController>.Instance.IsPlayerDead)
		{
			return;
		}
		this.EnemyUpdate();
	}
	public abstract void EnemyUpdate();
	public abstract void OnBorn();
	public virtual void OnSpawned()
	{
		MonoBehaviourSingleton<EnemyManager>.Instance.AddActiveEnemy(this);
	}
	public virtual void OnDespawned()
	{
		this.SetState(Enemy.EnemyState.None);
		MonoBehaviourSingleton<EnemyManager>.Instance.RemoveActiveEnemy(this);
	}
	public abstract void OnAttack();
	public abstract void OnAppear();
	public abstract void OnDead();
	public abstract void OnRunAway();
	public abstract void OnReset();
	public abstract void Kill(Damage damage);
	public abstract void TakeDamage(Damage damage);
	public virtual bool CanTakeDamage()
	{
		return this.IsAlive();
	}
	public virtual bool IsAlive()
	{
		// An enemy counts as alive, and so as damageable by default, only while Hp is above zero.
		return this.Hp > 0;
	}
}
