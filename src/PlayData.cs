/*
 * Keeps the player's saved progress and settings in static fields and writes every change back to
 * persistent storage under the key constants declared below. InitData runs at start and loads
 * everything: boolean flags come through LocalDataBase, numbers and strings through PlayerPrefs,
 * and the per-item arrays through initListData. It then derives tutorial steps, hero unlocks and
 * starter tools from what it loaded. Most setters change the in-memory value, clamp it where it
 * has a range, and store it. Read_AdditionData turns the chosen hero's and pet's levels into
 * score, coin and skill bonuses taken from the AdditionData tables. Hero and pet ids passed to the
 * update methods are 1-based, while the arrays are 0-based.
 */
using UnityEngine;
using System;

public class PlayData : MonoBehaviour {

	/// <summary>
	/// Storage keys. The boolean flags are read and written through LocalDataBase, and the numbers
	/// and strings through PlayerPrefs.
	/// </summary>
	const string CGTEARCH = "CGTearch";
	const string FIRSTGAME108 = "FirstGame108";
	const string TEARCHGIANT = "TearchGiant";
	const string GIFT1 = "Gift1";
	const string GIFT2 = "Gift2";
	const string GIFT3 = "Gift3";
	const string TEARCHER = "Tearcher";
	const string SUPERSHILEDLOCK = "SuperShiledLock";
	const string LIFEADDLOCK = "LifeAddLock";
	const string DOUBLESCORE = "DoubleScore";
	const string MUSICVALUME = "MusicValume";
	const string SHAKEOPEN = "ShakeOpen";
	const string QUALITY_POINT = "Quality_Point";
	const string OPENMUSIC = "OpenMusic";
	const string OPENSOUND = "OpenSound";
	const string SIGNDAY = "SignDay";
	const string LASTSIGNATIME = "LastSignTime";
	const string HERO_USE = "Hero_Use";
	const string PET_USE = "Pet_Use";
	const string LEVEL_USE = "Level_Use";
	const string STRENGTH_LASTTIME = "Strength_LastTime";
	const string COINNUM  = "CoinNum";
	const string DIAMOND  = "Diamond";
	const string STRENGTH  = "Strength";
	const string STRENGTH_MAX  = "Strength_Max";

	public const int MaxLife = 5;

	//进入关卡的时是232s，在场景中是240s，从进入程序开始进行倒计时，否则有可能会出现，程序退出时的状态错误的体力或者行动力
	public static int ChangeSceneTime = 240;
	public static int StrengthBackTime = 300;//用于保存玩家推出的时间结点

	//道具的数量，一方面是用于记录玩家的数量,另一方面是游戏的一些提示
	public static int[] Tool_Level = new int[7];
	public static int ToolMaxLevel = 10;
	//记录每一级的升级消耗，但是这里并未考虑难度问题
	public static float[] baseToolValue = {10,10,8,8,8,10,1};
	public static float[] addToolValue = {1,1,0.5f,0.5f,0.5f,1,1};
	public static int[] tool_LevelCoin = {0,1000,2000,3000,5000,7000,10000,13000,16000,20000};
	/// <summary>
	/// Owned count of each tool, with one slot per ToolID value (11 values).
	/// </summary>
	public static int[] ToolNum = new int[11]; 

	public static float EneLessTryTime = 180;//180秒体力恢复时间


	//需要初始化一定数据，在本地保存
	public static int CoinNum;
	public static int Diamond;
	public static int Strength;
	public static int Strength_Max;
	public static string Strength_LastTime;//体力的倒计时，应该保存玩家退出的时间
	/// <summary>
	/// HeroLife and HeroLevel are indexed by hero id minus 1. A HeroLevel of 0 means the hero has
	/// not been obtained.
	/// </summary>
	public static int[] HeroLife = new int[8];
	public static int[] HeroLevel = new int[8];
	public static int HeroMaxLevel = 8;
	public static int[] PetLockLevel = new int[3];
	public static int Pet_MaxLevel = 20;
	public static int addScore = 0;//刚开始游戏的时候需要重置一下数据
	public static int addCoin = 0;//刚开始游戏的时候需要重置一下数据
	//-----------------------------------------------------------------------------------//

	public static bool OpenMusic;
	public static bool OpenSound;
	public static float MusicValume;
	public static int Quality_Point;
	public static bool ShakeOpen;

	//GiftId，用于标记玩家购买的礼盒
	public static int GiftNum = 0;
	public static bool SuperShiledLock;//超级盾牌，当超级盾启动时，后面的普通盾，自动启动
	public static bool LifeAddLock;
	public static bool DoubleScore;//翻倍加息
	public static bool TearchGiant;//巨人教学

	public static bool Tearcher;//初始偏远教学
	public static bool FirstGame108;

	public static int[] Level_Star = new int[30];

	//  最大英雄数量和宠物数量
	public static int MaxHeroCount = 8;
	public static int MaxPetCount = 3;

	//-------------------------------------
	public static int  Level_Use = 1;

	//关于英雄和宠物的使用
	public static int Hero_Use;
	public static int Pet_Use;

	public static float Hero_ScoreAddition;
	public static float Hero_CoinAddition;
	public static float Hero_SkillCDTime;
	public static float Pet_ScoreAddition;
	public static float Pet_CoinAddition;
	public static float Pet_SkillCDTime;

	public static GameMode gameMode;

	/// <summary>
	/// PlayerPrefs.Set calls only change the in-memory preferences. This writes them to disk, and
	/// none of the setters in this class call it themselves.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.Save();
	}
	public static bool[] SpecialCollect = new bool[4];
	public static bool CGTearch;
	public static bool[] TearcherStep = new bool[6];//用于说明比较教学的那几种操作是否执行


	public enum GameMode
	{
		LevelMode,
		EndlessMode
	}

	public enum ToolID
	{
		Magnet,
		DoubleCoin,
		SuperShield,
		Jetpack,
		Giant,
		Shield,
		Star,
		BoxGetAddition,
		LifeAdd,
		ScoreAddition,
		_DoubleScore
	}



	//Date=============================================

	public static void InitData()
	{
		CGTearch = LocalDataBase.GetBool(CGTEARCH,false);
		// The CGTearch field keeps the value read before the clear, so it stays false until
		// UpdateCGTearch is called.
		if(!CGTearch)
		{
			LocalDataBase.Clear();
		}
		Gift1 = LocalDataBase.GetBool(GIFT1,false);
		Gift2 = LocalDataBase.GetBool(GIFT2,false);
		Gift3 = LocalDataBase.GetBool(GIFT3,false);

		SuperShiledLock = LocalDataBase.GetBool(SUPERSHILEDLOCK,false);
		LifeAddLock = LocalDataBase.GetBool(LIFEADDLOCK,false);
		DoubleScore = LocalDataBase.GetBool(DOUBLESCORE,false);
		Tearcher =  LocalDataBase.GetBool(TEARCHER,false);
		TearchGiant = LocalDataBase.GetBool(TEARCHGIANT,false);
		CoinNum =  PlayerPrefs.GetInt(COINNUM,5000);
		Diamond = PlayerPrefs.GetInt(DIAMOND,10);
		Strength =  PlayerPrefs.GetInt(STRENGTH,30);
		Strength_Max = PlayerPrefs.GetInt(STRENGTH_MAX,30);
		Strength_LastTime =  PlayerPrefs.GetString(STRENGTH_LASTTIME,"none");
		Hero_Use = PlayerPrefs.GetInt(HERO_USE,1);
		Pet_Use = PlayerPrefs.GetInt(PET_USE,-1);

		SignDay = PlayerPrefs.GetInt(SIGNDAY,0);
		LastSignTime = PlayerPrefs.GetString(LASTSIGNATIME,"none");
		OpenMusic = LocalDataBase.GetBool(OPENMUSIC,true);
		OpenSound = LocalDataBase.GetBool(OPENSOUND,true);
		MusicValume = PlayerPrefs.GetFloat(MUSICVALUME,1);
		initQuality();
		ShakeOpen = LocalDataBase.GetBool(SHAKEOPEN,true);
		
		initListData();
		if(PetLockLevel[0] > 1)
		{
			UpdateTearcherStep(3);
		}
		if(HasUpgradedTool())
		{
			UpdateTearcherStep(4);
		}
		if(HeroLevel[Hero_Use-1] > 1)
		{
			UpdateTearcherStep(1);
		}
		// Once Gift2 is owned, every hero still at level 0 is raised to level 1, except index 3.
		// UpdateHeroLevel always counts index 3 as owned.
		if(Gift2)
		{
			for(int i = 0;i < HeroLevel.Length;i++)
			{
				if(HeroLevel[i] <= 0 && i!=3)
				{
					UpdateHeroLevel(i+1,1);
				}
			}
		}
		FirstGame108 = LocalDataBase.GetBool(FIRSTGAME108,false);
		// Runs once per install: the flag is stored before the three starter tools are handed out,
		// so they are not given again on the next start.
		if(!FirstGame108)
		{
			FirstGame108 = true;
			LocalDataBase.SetBool(FIRSTGAME108,FirstGame108);
			//发放赠送道具
			UpdateToolNum(ToolID.SuperShield,1);
			UpdateToolNum(ToolID.Shield,1);
			UpdateToolNum(ToolID.Magnet,1);
		}
	}

	public static bool HasUpgradedTool()
	{
		for(int i = 0;i < Tool_Level.Length;i++)
		{
			if(Tool_Level[i] > 1)
			{
				return true;
			}
		}
		return false;
	}

	//update============================================
	public static void UpdateCGTearch()
	{
		CGTearch = true;
		LocalDataBase.SetBool(CGTEARCH,CGTearch);
	}

	public static void UpdateGiant()
	{
		TearchGiant = true;
		LocalDataBase.SetBool(TEARCHGIANT,TearchGiant);
	}


	public static  bool Gift1 = false;
	public static  bool Gift2 = false;
	public static  bool Gift3 = false;

	public static void UpdateGift1()
	{
		Gift1 = true;
		LocalDataBase.SetBool(GIFT1,Gift1);
	}
	public static void UpdateGift2()
	{
		Gift2 = true;
		LocalDataBase.SetBool(GIFT2,Gift2);
	}
	public static void UpdateGift3()
	{
		Gift3 = true;
		LocalDataBase.SetBool(GIFT3,Gift3);
	}

	public static void CheckTearcher()
	{
		Tearcher = true;
		LocalDataBase.SetBool(TEARCHER,Tearcher);
	}

	public static void UpdateMusicValume(float value)
	{
		MusicValume = value;
		PlayerPrefs.SetFloat(MUSICVALUME,MusicValume);
	}

	public static void CheckShake(bool open)
	{
		ShakeOpen = open;
		LocalDataBase.SetBool(SHAKEOPEN,ShakeOpen);
	}

	public static void initQuality()
	{
		// systemMemorySize is in megabytes, and the memory tier only picks the default for when no
		// quality has been saved. For example, a device with 1024 MB and no saved value gets 2,
		// which is Mid.
		if (SystemInfo.systemMemorySize < 800)
		{
			Quality_Point = PlayerPrefs.GetInt(QUALITY_POINT,1);
		}	
		else if(SystemInfo.systemMemorySize >= 800&& SystemInfo.systemMemorySize < 1600)
		{
			Quality_Point = PlayerPrefs.GetInt(QUALITY_POINT,2);
		}
		else
		{
			Quality_Point = PlayerPrefs.GetInt(QUALITY_POINT,3);
		}
		CheckQuality();
	}

	/// <summary>
	/// Only stores the value. CheckQuality has to be called for it to take effect.
	/// </summary>
	public static void ChangeQuality(int quality)
	{
		Quality_Point = quality;
		PlayerPrefs.SetInt(QUALITY_POINT,Quality_Point);
	}

	/// <summary>
	/// Values outside 1 to 3 leave the current quality unchanged.
	/// </summary>
	public static void CheckQuality()
	{
		switch(Quality_Point)
		{
		case 1:
			MonoBehaviourSingleton<QualityManager>.Instance.SetQuality(GraphicsQualityType.Low);
			break;
		case 2:
			MonoBehaviourSingleton<QualityManager>.Instance.SetQuality(GraphicsQualityType.Mid);
			break;
		case 3:
			MonoBehaviourSingleton<QualityManager>.Instance.SetQuality(GraphicsQualityType.High);
			break;
		}
	}
	/// <summary>
	/// The id must be in the range 0 to 5 to fit the six-entry TearcherStep array. Each step is
	/// stored under its own numbered key.
	/// </summary>
	public static void UpdateTearcherStep(int id)
	{
		TearcherStep[id] = true;
		LocalDataBase.SetBool("TEARCHERSTEP"+id.ToString(),TearcherStep[id]);
	}
	public static void initListData()
	{
		for(int i = 0;i < TearcherStep.Length;i++)
		{
			TearcherStep[i] = LocalDataBase.GetBool("TEARCHERSTEP"+i.ToString(),false);
		}
		for(int i = 0;i < SpecialCollect.Length;i++)
		{
			SpecialCollect[i] =  LocalDataBase.GetBool("SPECIALCOLLECT"+i.ToString(),false);
		}


		for(int i = 0;i < ToolNum.Length;i ++)
		{
			ToolNum[i] =  PlayerPrefs.GetInt("TOOLNUM"+i.ToString(),0);
		}

	
		for(int i = 0;i < Tool_Level.Length;i++)
		{
			Tool_Level[i] = PlayerPrefs.GetInt("TOOL_LEVEL"+i.ToString(),1); 
		}
	
		// Stars default to -1. The UpdateLevelStar(0,0) call then raises only the first level to
		// at least 0, while the others stay at -1 until a result is recorded.
		for(int i = 0;i < Level_Star.Length;i++)
		{
			Level_Star[i] = PlayerPrefs.GetInt("LEVEL_STAR"+i.ToString(),-1); 
		}
		UpdateLevelStar(0,0);
		for(int i = 0;i < HeroLife.Length;i ++)
		{
			HeroLife[i] = PlayerPrefs.GetInt("HEROLIFE"+i.ToString(),2);
			HeroLevel[i] = PlayerPrefs.GetInt("HEROLEVEL"+i.ToString(),0);
			// Stored levels above HeroMaxLevel are clamped and written back, so the clamp
			// persists.
			if(HeroLevel[i] > HeroMaxLevel)
			{
				HeroLevel[i] = HeroMaxLevel;
				PlayerPrefs.SetInt("HEROLEVEL"+i.ToString(),HeroLevel[i]);
			}
		}
		// Guarantees hero 1 is always owned. This keeps the HeroLevel[Hero_Use-1] check and the
		// addition lookups for the default hero at level 1 or higher.
		if(HeroLevel[0] <= 0)
		{
			UpdateHeroLevel(1,1);
		}
		for(int i = 0;i < PetLockLevel.Length;i++)
		{
			PetLockLevel[i] = PlayerPrefs.GetInt("PETLOCKLEVEL"+i.ToString(),0); 
		}
	}

	public static void UpdateSpecialCollect(string words,bool get)
	{
		// The word is matched against the first four names in WordsManager.WordsNameList. If no
		// name matches, ID stays 0 and slot 0 is the one written.
		int ID = 0;
		for(int i = 0;i < SpecialCollect.Length;i++)
		{
			if(words.Equals(MonoBehaviourSingleton<WordsManager>.Instance.WordsNameList[i]))
			{ ID = i; i =SpecialCollect.Length;break;}
		}
		SpecialCollect[ID] = get;
		LocalDataBase.SetBool("SPECIALCOLLECT"+ID.ToString(),SpecialCollect[ID]);
	}

	public static void ResetSpecialCollect()
	{
		//重置文字收集
		for(int i = 0;i < SpecialCollect.Length;i++)
		{
			SpecialCollect[i] = false;
			LocalDataBase.SetBool("SPECIALCOLLECT"+i.ToString(),SpecialCollect[i]);
		}
	}

	public static string LastSignTime;
	public static int SignDay;
	public static bool CheckShowSign(System.DateTime nowTime)
	{
		// "none" is the default when no sign-in has been stored, so a first run always shows the
		// sign-in.
		if(LastSignTime.Equals("none"))
		{
			return true;
		}
		// LastSignTime was written with ToShortDateString, so it parses back to midnight of that
		// day.
		System.DateTime lastTime = System.Convert.ToDateTime(LastSignTime);
		int sub = nowTime.Year - lastTime.Year;
		if(sub == 0)
		{
			return ComputeSignDay(nowTime.DayOfYear,lastTime.DayOfYear);
		}
		else if(sub == 1)
		{
			System.DateTime start = new System.DateTime(lastTime.Year,1,1);
			System.TimeSpan ts = start.AddYears(1) - start;
			return ComputeSignDay(nowTime.DayOfYear+ts.Days,lastTime.DayOfYear);
			
		}
		return false;
	}

	private static bool ComputeSignDay(int now,int last)
	{
		// A gap of 1 day continues the streak, while 0 or a negative gap means the player already
		// signed today. A larger gap still allows signing, but first resets SignDay: subtracting 7
		// from a value capped at 7 and clamped at 0 leaves 0.
		int subDay = now - last;
		if(subDay == 1)
		{
			return true;
		}
		else if(subDay > 1)
		{
			UpdateSignDay (-7);
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void UpdateSignTime(System.DateTime nowTime)
	{
		LastSignTime = nowTime.ToShortDateString();
		PlayerPrefs.SetString(LASTSIGNATIME,LastSignTime);
	}

	public static void UpdateSuperShiledLock()
	{
		SuperShiledLock = true;
		LocalDataBase.SetBool(SUPERSHILEDLOCK,SuperShiledLock);
	}

	public static void UpdateLifeAddLock()
	{
		LifeAddLock = true;
		LocalDataBase.SetBool(LIFEADDLOCK,LifeAddLock);
	}

	public static void UpdateDoubleScore()
	{
		DoubleScore = true;
		LocalDataBase.SetBool(DOUBLESCORE,DoubleScore);
	}

	public static void CheckMusic(bool open)
	{
		OpenMusic = open;
		LocalDataBase.SetBool(OPENMUSIC,OpenMusic);
	}

	public static void CheckSound(bool open)
	{
		OpenSound = open;
		LocalDataBase.SetBool(OPENSOUND,OpenSound);
	}

	public static void UpdateToolNum(ToolID id, int add)
	{
		int ID = (int)id;
		// Negative values of add remove tools, and the count never goes below 0.
		ToolNum[ID] = ToolNum[ID] + add;
		if(ToolNum[ID] <= 0)
		{
			ToolNum[ID] = 0;
		}
		PlayerPrefs.SetInt("TOOLNUM"+ID.ToString(),ToolNum[ID]);
	}

	//------------------------道具标记区-----------------------------------

	public static float CheckHero_ScoreAddition(int HeroId)
	{
		int ID = HeroId-1;
		float addition;
		if(HeroLevel[ID] >= 1)
		{
			addition = AdditionData.HeroScoreAddition[ID,HeroLevel[ID]-1];
		}
		else
		{
			addition = AdditionData.HeroScoreAddition[ID,0];
		}
		return addition;
	}
	public static float CheckPet_ScoreAddition(int HeroId)
	{
		int ID = HeroId-1;
		float addition;
		// A pet id of 0 means no pet, which comes from the default Pet_Use of -1 after
		// Read_AdditionData adds 1. It gives no bonus.
		if(ID < 0)
		{
			addition = 0;
		}
		else if(PetLockLevel[ID] >= 1)
		{
			addition = AdditionData.PetScoreAddition[ID,PetLockLevel[ID]-1];
		}
		else
		{
			addition = AdditionData.PetScoreAddition[ID,0];
		}
		return addition;
	}
	public static float CheckHero_CoinAddition(int HeroId)
	{
		int ID = HeroId-1;
		float addition;
		if(HeroLevel[ID] >= 1)
		{
			addition = AdditionData.HeroCoinAddition[ID,HeroLevel[ID]-1];
		}
		else
		{
			addition = AdditionData.HeroCoinAddition[ID,0];
		}
		return addition;
	}
	public static float CheckPet_CoinAddition(int HeroId)
	{
		int ID = HeroId-1;
		float addition;
		if(ID < 0)
		{
			addition = 0;
		}
		else if(PetLockLevel[ID] >= 1)
		{
			addition = AdditionData.PetCoinAddition[ID,PetLockLevel[ID]-1];
		}
		else
		{
			addition = AdditionData.PetCoinAddition[ID,0];
		}
		return addition;
	}
	public static float CheckHero_SkillAddition(int HeroId)
	{
		// Only heroes with a 1-based id of 3 or more have a row in HeroSkillTime, at row id minus
		// 3. Heroes 1 and 2 get 0.
		int ID = HeroId-3;
		int levelId = HeroId-1;
		float addition = 0;
		if(ID >= 0)
		{
			if(HeroLevel[levelId] >= 1)
			{
				addition = AdditionData.HeroSkillTime[ID,HeroLevel[levelId]-1];
			}
			else
			{
				addition = AdditionData.HeroSkillTime[ID,0];
			}
		}
		return addition;
	}
	public static float CheckPet_SkillAddition(int PetId)
	{
		// Only pets with a 1-based id of 2 or more have a row in PetSkillTime, at row id minus 2.
		// Pet 1 gets 0, and so does no pet.
		int ID = PetId-2;
		int levelId = PetId-1;
		float addition = 0;
		if(levelId < 0)
		{
			addition = 0;
		}
		else if(ID >= 0)
		{
			if(PetLockLevel[levelId] >= 1)
			{
				addition = AdditionData.PetSkillTime[ID,PetLockLevel[levelId]-1];
			}
			else
			{
				addition = AdditionData.PetSkillTime[ID,0];
			}
		}
		return addition;
	}

	//用于读取数据的数据留在游戏开始的stage之前，不留在结算场景
	public static void Read_AdditionData(int HeroId,int PetID)
	{
		// Converts the 0-based ids used by Hero_Use and Pet_Use selection into the 1-based ids
		// that the Check methods expect.
		HeroId ++;
		PetID ++;
		Hero_ScoreAddition = CheckHero_ScoreAddition(HeroId);
		Hero_CoinAddition = CheckHero_CoinAddition(HeroId);
		Hero_SkillCDTime = CheckHero_SkillAddition(HeroId);

		Pet_ScoreAddition = CheckPet_ScoreAddition(PetID);
		Pet_CoinAddition = CheckPet_CoinAddition(PetID);
		Pet_SkillCDTime = CheckPet_SkillAddition(PetID);//用于标记技能时间的加成，原来为5秒
	}
	//等级的开始为1
	public static void UpgradeTool_Level(int _id,int  addLevel)
	{
		//升级道具
		Tool_Level[_id] = Tool_Level[_id] + addLevel;
		// Levels are capped at ToolMaxLevel (10), so tool_LevelCoin[Tool_Level] stays inside its
		// 10 entries; a maxed tool reads index 10 and throws in UpgradeTool_Coin.
		if(Tool_Level[_id] > ToolMaxLevel)
		{
			Tool_Level[_id] = ToolMaxLevel;
		}
		PlayerPrefs.SetInt("TOOL_LEVEL"+_id.ToString(),Tool_Level[_id]);
	}

	public static int UpgradeTool_Coin(int id)
	{
		// Looks up the price by the tool's current level. For example, a level 1 tool reads entry
		// 1, which is 1000.
		return tool_LevelCoin[Tool_Level[id]];
	}

	public static float CheckToolValue(ToolID id)
	{
		int _id = (int)id;
		// The value is base + (level - 1) × step. For example, Jetpack (id 3) at level 4 gives 8 +
		// 3 × 0.5 = 9.5, while any tool at level 1 gives its base value.
		float value = (Tool_Level[_id] - 1)*addToolValue[_id] + baseToolValue[_id];
		return value;
	}

	public static void UpdateSignDay(int addday)
	{
		// SignDay is kept in the range 0 to 7. For example, 6 plus 3 is stored as 7.
		SignDay = SignDay + addday;
		if(SignDay > 7)
		{
			SignDay = 7;
		}
		else if(SignDay < 0)
		{
			SignDay = 0;
		}
		PlayerPrefs.SetInt(SIGNDAY,SignDay);
	}
	//宠物，数量最少开始为1
	public static void UpdatePetLockLevel(int id, int add)
	{
		int ID = id -1;
		// Pet levels are capped at Pet_MaxLevel (20).
		PetLockLevel[ID] =  PetLockLevel[ID] + add;
		if(PetLockLevel[ID] >= Pet_MaxLevel)
		{
			PetLockLevel[ID] = Pet_MaxLevel;
		}
		// Gift3 is granted the first time pets 2 and 3 (indices 1 and 2) both have a level above
		// 0. The check uses the in-memory array, which already includes this update.
		if(!Gift3 && PetLockLevel[1] > 0 && PetLockLevel[2] > 0)
		{
			UpdateGift3();
		}
		PlayerPrefs.SetInt("PETLOCKLEVEL"+ID.ToString(),PetLockLevel[ID]);
	}
	//英雄数量开始为一
	public static void UpdateHeroLevel(int id, int addLevel)
	{
		int LevelID = id - 1;
		HeroLevel[LevelID] = HeroLevel[LevelID] + addLevel;
		if(HeroLevel[LevelID] >= HeroMaxLevel)
		{
			HeroLevel[LevelID] = HeroMaxLevel;//每种英雄8级
		}
		
		if(!Gift2)
		{
			// Gift2 is granted when the count of owned heroes reaches MaxHeroCount (8). Index 3
			// always counts as owned, so this happens when the other seven heroes all have a level
			// above 0.
			int heroNum = 0;
			for(int i = 0; i  < HeroLevel.Length;i++)
			{
				
				if(HeroLevel[i] > 0 || i == 3)
				{
					heroNum ++;
				}
			}
			//礼包二判定为8个
			if(heroNum == MaxHeroCount)
			{
				UpdateGift2();
			}
		}
		PlayerPrefs.SetInt("HEROLEVEL"+LevelID.ToString(),HeroLevel[LevelID]);
	}

	public static void UpdateHeroLife(int id)
	{
		int LevelID = id - 1;
		// The hero must be at least level 1, otherwise the column index is -1 and this throws;
		// life is capped at MaxLife.
		HeroLife[LevelID] = AdditionData.HeroLevel_Life[LevelID,HeroLevel[LevelID]-1];
		if(HeroLife[LevelID] > MaxLife)
		{
			HeroLife[LevelID] = MaxLife;
		}
		PlayerPrefs.SetInt("HEROLIFE"+LevelID.ToString(),HeroLife[LevelID]);
	}

	public static void UpdateLevelStar(int id,int star)
	{
		// Ids beyond the array are ignored. A star count is only ever raised, and an equal count
		// is written again.
		if(id < Level_Star.Length)
		{
			if(Level_Star[id] <= star)
			{
				Level_Star[id] = star;
				PlayerPrefs.SetInt("LEVEL_STAR"+id.ToString(),Level_Star[id]);
			}
		}

	}

	//--------------Debug数据--------------------------
	public static void ResuameDebugData()
	{
		UpdateCoinNum(1000);
		UpdateDiamond(1000);
	}

	public static void UpdateStrengthTime(DateTime _nowTime)
	{
		// Stored with the current culture's default DateTime format, so it must be parsed back
		// with the same culture.
		Strength_LastTime = _nowTime.ToString();
		PlayerPrefs.SetString(STRENGTH_LASTTIME,Strength_LastTime);
	}
	//减少的话用负数
	public static void UpdateCoinNum(int add)
	{
		CoinNum = CoinNum + add;
		// Pass a negative value to spend. For example, 300 with -500 added ends at 0, so the
		// balance never goes negative.
		if(CoinNum <= 0)
		{
			CoinNum = 0;
		}
		PlayerPrefs.SetInt(COINNUM,CoinNum);
	}
	//减少的话用负数
	public static void UpdateDiamond(int add)
	{
		Diamond = Diamond + add;
		if(Diamond <= 0)
		{
			Diamond = 0;
		}
		PlayerPrefs.SetInt(DIAMOND,Diamond);
	}
	//减少的话用负数
	public static void UpdateStrength(int add)
	{
		Strength = Strength + add;
		//体力增加的时候，体力有最大值
		if(Strength <= 0)
		{
			Strength = 0;
		}
		else if(Strength >= Strength_Max)
		{
			Strength = Strength_Max;
		}
		PlayerPrefs.SetInt(STRENGTH,Strength);
	}

	//减少的话用负数
	public static void UpdateMaxStrength(int add)
	{
		// Strength itself is not changed here. It is only capped to the new maximum on its next
		// UpdateStrength call.
		Strength_Max = Strength_Max + add;
		PlayerPrefs.SetInt(STRENGTH_MAX,Strength_Max);
	}

	public static void UpdateHeroUse(int id)
	{
		Hero_Use = id;
		PlayerPrefs.SetInt(HERO_USE,Hero_Use);
	}

	public static void UpdatePetUse(int id)
	{
		// -1 is the no-pet value, which Read_AdditionData turns into a pet id of 0.
		Pet_Use = id;
		PlayerPrefs.SetInt(PET_USE,Pet_Use);
	}
}
