/*
 * A trigger that kills or damages the IDamageable component of any collider entering it, depending
 * on Killed, and then raises OnAttack. Every collider that can enter must carry IDamageable.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Damage : MonoBehaviour
{
	public AttackDamageType DamageType;
	public bool Killed;
	public int DamageValue;
	public Action OnAttack;
	public void OnTriggerEnter(Collider other)
	{
		Debug.Log("Damage with " + other.name);
		if (this.Killed)
		{
			other.GetComponent<IDamageable>().Kill(this);
		}
		else
		{
			other.GetComponent<IDamageable>().TakeDamage(this);
		}
		if (this.OnAttack != null)
		{
			this.OnAttack.Invoke();
		}
	}
}
