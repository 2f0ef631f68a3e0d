/*
 * Keeps one run's score, coins, distance, box count and HP, along with the multipliers applied to
 * score and coin gains. Init loads the hero and pet additions through ReadData, resets the
 * counters and UI, then applies the pre-game options. AddCoins and AddDistance both feed AddScore,
 * and each reports only its whole-number increase to MissionManager. HurtPlayer, AddPlayerLife and
 * Revive keep HP within _initialHp and PlayData.MaxLife. PlayerDead either revives the player once
 * through BuySurvival or ends the run.
 */
using UnityEngine;

public class PlayerDataManager : SingletonObject<PlayerDataManager> {

	/// <summary>
	/// Maximum HP for the run: HurtPlayer clamps current HP to it, and AddPlayerLife can raise it
	/// up to PlayData.MaxLife.
	/// </summary>
	private int _initialHp = 1;
	/// <summary>
	/// The float totals keep the fractional gains produced by multipliers, while the Int copies
	/// hold the truncated values that are shown and reported.
	/// </summary>
	private float _gameCoin = 0;
	private int _gameCoinInt = 0;
	private float _gameScore = 0;
	private float _gameDistance = 0;
	private int _gameScoreInt = 0;
	private int _gameDistanceInt = 0;
	private float _scoreMultiplier = 1;
	private float _coinMultiplier = 1;
	public int _playerHp = 1;

	private float _baseScoreMultiplier = 1;
	private float _baseCoinMultiplier = 1;
	private float _weaponScoreMultiplier = 0;
	private float _weaponCoinMultiplier = 0;
	private float _petScoreMultiplier = 0;
	private float _petCoinMultiplier = 0;

	//double score and coin. Use in play Earn 2 X Shard
	public float scoreRate = 1;
	public float coinRate = 1;

	public float successScoreRate = 1;
	//commonSKill
	public bool StartSuperShield = false;

	//HeroSKill
	public bool BuySurvival = false;

	//PetSKill
	public float HeroSkillCDTime = 60;
	public float PetSkillCDTime = 60;

	private int _boxCount = 0;
	public float _boxGetAddition = 0;
	private bool _autoRevive = false;

	float _startSpeed = 10;
	private bool _needToRefreshCoinText;

	/// <summary>
	/// ReadData receives the id minus one. The counters are reset after it, and CheckGameReadySkill
	/// runs last so that its extra life and doubled rates apply on top of the fresh values.
	/// </summary>
	public void Init(int playerId) { //playerId =1 means player1
		ReadData(playerId - 1);
		_gameCoin = 0;
		_gameCoinInt = 0;
		_gameScore = 0;
		_gameDistance = 0;
		_gameScoreInt = 0;
		_gameDistanceInt = 0;
		_boxCount = 0;
		_needToRefreshCoinText = false;
		_startSpeed = PlayerController.Instance.MoveSpeed;
		PlayerController.Instance.MAnimatorManager.SetAnimRunSpeed(1);
		_playerHp = _initialHp;
		_autoRevive = false;
		GameUIController.Instance.UpdateLife(_playerHp);
		GameUIController.Instance.UpdateCoinText(_gameCoinInt);
		GameUIController.Instance.UpdateScoreText(_gameScoreInt);
		CheckGameReadySkill();
	}

	public void CheckGameReadySkill() {
		StartSuperShield = PlayData.SuperShiledLock;
		// Setting both rates to 2 and rebuilding the multipliers doubles every later score and
		// coin gain.
		if (PlayData.DoubleScore) {
			PlayerDataManager.Instance.scoreRate = 2;
			PlayerDataManager.Instance.coinRate = 2;
			GeneralMultiplier();
		}
		if (PlayData.LifeAddLock) {
			AddPlayerLife();
		}
	}

	public void ReadData(int playerId) {
		_initialHp = PlayData.HeroLife[playerId];
		// This fills PlayData's addition and cooldown fields for this hero and pet, and the
		// following lines copy them.
		PlayData.Read_AdditionData(playerId, PlayData.Pet_Use - 1);
		_baseScoreMultiplier = PlayData.Hero_ScoreAddition;
		_baseCoinMultiplier = PlayData.Hero_CoinAddition;
		_petScoreMultiplier = PlayData.Pet_ScoreAddition;
		_petCoinMultiplier = PlayData.Pet_CoinAddition;
		HeroSkillCDTime = PlayData.Hero_SkillCDTime;
		PetSkillCDTime = PlayData.Pet_SkillCDTime;
		GeneralMultiplier();
	}

	/// <summary>
	/// Works like ReadData, but takes the pet index explicitly and uses playerId as given.
	/// </summary>
	public void ReadPetData(int playerId, int petId) { //playerId =1 means player1
		_initialHp = PlayData.HeroLife[playerId];
		PlayData.Read_AdditionData(playerId, petId);
		_baseScoreMultiplier = PlayData.Hero_ScoreAddition;
		_baseCoinMultiplier = PlayData.Hero_CoinAddition;
		_petScoreMultiplier = PlayData.Pet_ScoreAddition;
		_petCoinMultiplier = PlayData.Pet_CoinAddition;
		HeroSkillCDTime = PlayData.Hero_SkillCDTime;
		PetSkillCDTime = PlayData.Pet_SkillCDTime;
		GeneralMultiplier();
	}

	/// <summary>
	/// The additions are percentages. For example, a base of 10, weapon 0 and pet 20 sum to 30,
	/// giving 30/100 + 1 = 1.3 (plus StarAddValue for score), and with coinRate 2 the coin
	/// multiplier becomes 2.6.
	/// </summary>
	void GeneralMultiplier() {
		_scoreMultiplier = _baseScoreMultiplier + _weaponScoreMultiplier + _petScoreMultiplier;
		_coinMultiplier = _baseCoinMultiplier + _weaponCoinMultiplier + _petCoinMultiplier;

		//extra Star add
		_scoreMultiplier = _scoreMultiplier / 100 + 1 + SingletonObject<GeneralDataManager>.Instance.StarAddValue;
		_coinMultiplier = _coinMultiplier / 100 + 1;

		_scoreMultiplier *= scoreRate;
		_coinMultiplier *= coinRate;
	}

	public void AddWeaponAddition(float scoreMultiplier, float coinMultiplier) {
		_weaponScoreMultiplier = scoreMultiplier;
		_weaponCoinMultiplier = coinMultiplier;
		
		GeneralMultiplier();
	}

	public void AddScore(float score, bool isMultiply) {
		if (isMultiply) {
			score *= _scoreMultiplier;
		}
		// Missions get only the new whole points: with _gameScoreInt 9 and a total of 9.6, adding
		// 0.8 makes 10.4, so 10 - 9 = 1 is reported and the int copy becomes 10.
		_gameScore += score;
		
		//mission 
		MissionManager.Instance.GetScore((int)_gameScore - _gameScoreInt);
		
		_gameScoreInt = (int)_gameScore;
		// The score text updates only on every tenth frame, so the shown value can lag behind
		// _gameScoreInt.
		if (Time.frameCount % 10 == 0) {
			GameUIController.Instance.UpdateScoreText(_gameScoreInt);
		}
		
		// A coin text refresh that AddCoins deferred is done here, on a frame divisible by 45.
		if (_needToRefreshCoinText && Time.frameCount % 45 == 0) {
			_needToRefreshCoinText = false;
			RefreshCoinText();
		}
	}

	/// <summary>
	/// Also adds three times the already multiplied coins as score, which AddScore multiplies
	/// again: 1 coin at 1.3 gives 1.3 coins and 3.9 score before the score multiplier.
	/// </summary>
	public void AddCoins(float coins, bool ismultiply = true) {
		if (ismultiply) {
			coins *= _coinMultiplier;
		}
		_gameCoin += coins;
		
		//mission 
		MissionManager.Instance.CollectCoins((int)_gameCoin - _gameCoinInt);
		
		_gameCoinInt = (int)_gameCoin;
		// On frames divisible by 10 the refresh is deferred through the flag; on every other frame
		// the text is refreshed at once.
		_needToRefreshCoinText = Time.frameCount % 10 == 0;
		if (!_needToRefreshCoinText) {
			RefreshCoinText();
		}
		AddScore(coins * 3, true);
	}

	public void RefreshCoinText() {
		GameUIController.Instance.UpdateCoinText(_gameCoinInt);
	}

	/// <summary>
	/// Each unit of distance adds two score points before the score multiplier.
	/// </summary>
	public void AddDistance(float distance) {
		_gameDistance += distance;
		
		//mission
		MissionManager.Instance.RunDistance((int)_gameDistance - _gameDistanceInt);
		
		_gameDistanceInt = (int)_gameDistance;
		
		AddScore(distance * 2, true);
	}

	/// <summary>
	/// Max and current HP are both capped at PlayData.MaxLife. With isUpLimit false only current HP
	/// rises, and it may exceed _initialHp until HurtPlayer clamps it back.
	/// </summary>
	public void AddPlayerLife(int life = 1, bool isUpLimit = true) {
		// With MaxLife 3, _initialHp 2 and HP 2, a call with life 1 raises both to 3; a second
		// call leaves both at 3 and skips the UI update.
		if (isUpLimit) {
			_initialHp += life;
		}
		if (_initialHp >= PlayData.MaxLife) {
			_initialHp = PlayData.MaxLife;
		}
		if (_playerHp < PlayData.MaxLife) {
			
			_playerHp += life;
			if (_playerHp >= PlayData.MaxLife) {
				_playerHp = PlayData.MaxLife;
			}
			GameUIController.Instance.UpdateLife(_playerHp);
		}
	}

	/// <summary>
	/// return true - player is dead
	/// return false - player is not dead. so player data is updated here.
	/// </summary>
	/// <param name="damage">player damage value.</param>
	public bool HurtPlayer(int damage, HitCause cause) {
		_playerHp -= damage;
		// Clamping to 0.._initialHp settles both damage below zero and HP that AddPlayerLife(life,
		// false) pushed above the maximum.
		_playerHp = Mathf.Clamp(_playerHp, 0, _initialHp);
		GameUIController.Instance.UpdateLife(_playerHp);
		if (_playerHp <= 0) {
			PlayerDead(cause);
			
			SoundController.Instance.PlaySoundFromName("Death");
			return true;
		}
		else {
			SoundController.Instance.PlaySoundFromName("Hit");
			
			PlayerController.Instance.Stumble();
			PlayerController.Instance.Protected();
			
			// phone Shake
			if (PlayData.ShakeOpen) {
				Handheld.Vibrate();
			}
			
			return false;
		}
	}

	public int GetScore() {
		return _gameScoreInt;
	}

	public int GetCoins() {
		return _gameCoinInt;
	}

	public int GetDistance() {
		return _gameDistanceInt;
	}

	public int GetPlayerLife() {
		return _playerHp;
	}
	
	public void ActiveAutoRevive(){
		_autoRevive = true;
	}
	
	public bool IsActiveAutoRevive(){
		return _autoRevive;
	}
	
	
	public void DisActiveAutoRevive(){
		_autoRevive = false;
	}

	public void PlayerDead(HitCause cause) {
		_playerHp = 0;
		// A bought survival is used once and cleared, so any later death goes to
		// PlayerController.PlayerDead.
		if (BuySurvival) {
			BuySurvival = false;
			PlayerController.Instance.RevivePlayerDelay();
		}
		else {
			PlayerController.Instance.PlayerDead(cause);
		}
	}

	public void CollectBox() {
		_boxCount++;
	}

	public int GetBoxCount() {
		return _boxCount;
	}

	/// <summary>
	/// Refills current HP without raising the maximum, and the cap of PlayData.MaxLife still applies.
	/// </summary>
	public void Revive() {
		AddPlayerLife(_initialHp, false);
	}

}
