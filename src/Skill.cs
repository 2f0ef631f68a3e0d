/*
 * Tracks one skill's cooldown and fires its effect. ResetSkill sets the type and starts the
 * countdown for the cooldown types. While the game is playing, UpdateSkill counts _progress down.
 * When it passes zero, an auto skill runs DoSkill at once, while a manual skill shows its button
 * and waits, marked active. DoSkill restores the full interval, clears the active flag and applies
 * the effect.
 */
using UnityEngine;

public struct Skill
{
	public SkillType CurrenType;
	public float SkillInterval;
	float _progress;
	public bool _isSkillActive;
	bool _isAutoDoSkill;

	/// <summary>
	/// Everything assigned here is overwritten by ResetSkill; the assignments are still needed
	/// because a struct constructor must set every field before calling an instance method.
	/// </summary>
	public Skill(SkillType type, float time, bool autoDoSkill)
	{
		CurrenType = type;
		SkillInterval = time;
		_progress = SkillInterval;
		_isSkillActive = false;
		_isAutoDoSkill = autoDoSkill;
		ResetSkill(type, time, autoDoSkill);
	}

	public void ResetSkill(SkillType type, float time, bool autoDoSkill)
	{
		CurrenType = type;
		SkillInterval = time;
		_progress = 0;
		_isSkillActive = false;
		_isAutoDoSkill = autoDoSkill;
		switch (type) {
			case SkillType.AutoMagnet:
			case SkillType.AutoDoubleCoin:
			case SkillType.AutoSuperShield:
			case SkillType.AutoShield:
		case SkillType.AutoGiant:
				if (!_isAutoDoSkill) {
					GameUIController.Instance.ShowSkillButton(true);
					GameUIController.Instance.OpenSkillClick(false);
				}
				// _progress was set to 0 above, so this first update pushes it below zero at once
				// and, while playing, makes the skill ready immediately.
				UpdateSkill(SkillInterval);
				break;
			case SkillType.AutoClearObstacle:
				break;
			case SkillType.AutoCure:
				break;
			case SkillType.None:
				// A None skill is marked active, so UpdateSkill never counts it down.
				_isSkillActive = true;
				break;
		case SkillType.ScoreAddition:
			
			//hero skill
			PlayerDataManager.Instance.successScoreRate = 1.3f;
			break;
		case SkillType.AutoRevieve:
				_isSkillActive = true;
				PlayerDataManager.Instance.ActiveAutoRevive();
				break;
		}
	}

	public void UpdateSkill(float time)
	{
		if (GameController.Instance.IsPlaying && !_isSkillActive) {
			_progress -= time;
			if (!_isAutoDoSkill) {
				// Passes the remaining fraction of the cooldown; for example, 15 of 60 seconds
				// left gives 0.25.
				GameUIController.Instance.CheckSkillCdTime(_progress / SkillInterval);
			}
			if (_progress < 0) {
				_progress = 0;
				if (_isAutoDoSkill) {
					DoSkill();
				}
				else {
					// A manual skill stays active, and its countdown stays frozen, until DoSkill
					// clears the flag.
					GameUIController.Instance.OpenSkillClick(true);
					_isSkillActive = true;
				}
			}
		}
	}

	public void DoSkill()
	{
		_progress = SkillInterval;
		_isSkillActive = false;
		switch (CurrenType) {
			case SkillType.AutoMagnet:
				PlayerController.Instance.PlayMagnet();
				break;
			case SkillType.AutoDoubleCoin:
				PlayerController.Instance.PlayDoubleCoin();
				break;
			case SkillType.AutoSuperShield:
				PlayerController.Instance.PlaySuperSprint();
				break;
			case SkillType.AutoShield:
				PlayerController.Instance.PlayShield();
				break;
			case SkillType.AutoClearObstacle:		
				PlayerController.Instance.ClearObstacle(300);
				break;
			case SkillType.AutoCure:
				PlayerDataManager.Instance.AddPlayerLife(1, false);
				break;
		case SkillType.AutoGiant:
				PlayerController.Instance.PlayGiant();
				break;
		}
	}
}
