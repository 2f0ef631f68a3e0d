/*
 * Holds the hero's Skill and the pet's Skill and ticks both on every unpaused frame. Hero skills
 * wait for the player through DoPlayerSkill, while pet skills fire on their own. ChangePlayer and
 * ChangePet swap in a temporary skill and keep the old one so that it can be restored.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillChecker : MonoBehaviour
{
	//read from config - HeroIcon
	public List<SkillType> PlayerSkillTypes = new List<SkillType>() {
		SkillType.AutoMagnet,
		SkillType.AutoDoubleCoin,
		SkillType.AutoSuperShield,
	};
	//read from config - PlusIcon
	public List<SkillType> PetSkillTypes = new List<SkillType>() {
		SkillType.AutoMagnet,
		SkillType.AutoClearObstacle,
		SkillType.AutoCure	
	};
	/// <summary>
	/// Skill is a struct, so assigning it copies its whole state, and updates take effect only when
	/// called on these fields.
	/// </summary>
	Skill _playerSkill;
	Skill _petSkill;



	Skill _tempPlayerSkill;
	Skill _tempPetSkill;

	public void InitPlayerSkill(int playerId) {//playerId =1 means player1
		_playerSkill = new Skill(PlayerSkillTypes[playerId], PlayerDataManager.Instance.HeroSkillCDTime, false);

	}

	public void ChangePlayer(int playerId) {
		_tempPlayerSkill = _playerSkill;
		InitPlayerSkill(playerId);
		_playerSkill.UpdateSkill(PlayerDataManager.Instance.HeroSkillCDTime);
	}

	public void ChangeBackPlayer() {
		_playerSkill = _tempPlayerSkill;
		// The restored hero skill loses its ready state, so its countdown resumes from the saved
		// _progress.
		_playerSkill._isSkillActive = false;
	}

	public void ChangePet(int petId) {
		_tempPetSkill = _petSkill;
		InitPetSkill(petId);
		_petSkill.UpdateSkill(PlayerDataManager.Instance.PetSkillCDTime);
	}
	public void ChangeBackPet() {
		_petSkill = _tempPetSkill;
	}

	public void InitPetSkill(int petId){
		// A negative pet id gives a None skill, which never counts down.
		if (petId < 0) {
			_petSkill = new Skill(SkillType.None, PlayerDataManager.Instance.PetSkillCDTime, true);
		}
		else {
			_petSkill = new Skill(PetSkillTypes[petId], PlayerDataManager.Instance.PetSkillCDTime, true);
		}
	}

	public void DoPlayerSkill()
	{
		_playerSkill.DoSkill();
	}

	void Update()
	{
		if (GameController.Instance.IsGamePaused) {
			return;
		}
		_playerSkill.UpdateSkill(Time.deltaTime);
		_petSkill.UpdateSkill(Time.deltaTime);
	}
}
