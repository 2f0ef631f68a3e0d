/*
 * Casts one fireball per reset: the first attack instantiates MagicFireBall at the world point
 * ConjurePos, and later attacks do nothing until OnReset clears the flag.
 */
using UnityEngine;

public class EnemyFireWizard : EnemyNormal
{
	public WizardFireBall MagicFireBall;
	public Vector3 ConjurePos;
	private bool _hasConjure;
	public override void OnReset()
	{
		base.OnReset();
		this._hasConjure = false;
	}
	public override void OnAttack()
	{
		if (this._hasConjure)
		{
			return;
		}
		this.Conjure();
	}
	private void Conjure()
	{
		this._hasConjure = true;
		UnityEngine.Object.Instantiate(this.MagicFireBall, this.ConjurePos, Quaternion.identity);
	}
}
