/*
 * Copies hero and pet upgrade tables from the UpgradeData asset at Resources path "UI/UpgradeData"
 * into static 2D arrays that other code reads as [row, level]. The arrays are read as [row, level]
 * and start as zeros until initData runs. initData loads the asset and then calls
 * initPetNeedMoney. That method fills each table with nested loops, choosing the source array for
 * each row with a switch. Six tool names and six tool descriptions are also kept here in matching
 * order, so index i of ToolName pairs with index i of ToolInFo.
 */
using UnityEngine;

public class AdditionData : MonoBehaviourSingleton<AdditionData> {

	/// <summary>
	/// Eight rows, one per numbered source set (_1 to _8), by eight level columns. Each source
	/// array needs at least eight entries, or the copy loop throws IndexOutOfRangeException.
	/// </summary>
	public static int[,] HeroLevel_Life = new int[8,8];
	public static int[,] Hero_NeedMoney = new int[8,8];
	public static float[,] HeroScoreAddition = new float[8,8];
	public static float[,] HeroCoinAddition = new float[8,8];
	
	/// <summary>
	/// Only six rows, offset by three from the source numbers: row 0 copies HeroSkillTime_3 and row
	/// 5 copies HeroSkillTime_8. For example, HeroSkillTime[2, 4] holds HeroSkillTime_5[4].
	/// </summary>
	public static float[,] HeroSkillTime = new float[6,8];
	// Pet
	public static float[,] PetScoreAddition = new float[5,20];
	public static float[,] PetCoinAddition = new float[5,20];
	public static int[,] Pet_NeedMoney = new int[5,20];
	
	/// <summary>
	/// Four rows: row 0 copies PetSkillTime_2, and rows 1 to 3 all copy PetSkillTime_3.
	/// </summary>
	public static float[,] PetSkillTime = new float[4,20];
	
	public static string[] ToolName = new string[6]{ "磁铁", "双倍金币", "无敌冲刺", "飞行器", "巨大化", "护盾" };
	public static string[] ToolInFo = new string[6]{ "强力磁铁，可以吸收周围的一切金币。", 
													"可以将所有金币变成双份。谁跟钱过不去呢？", 
													"开启暴走模式，所到之处摧毁所有障碍！", 
													"现代化的飞行器，驾驶着它飞向宇宙，浩瀚无垠！",
													"喝下神秘药水，体型巨大，无视一切！",
													"防御护盾，可以为你抵挡一次伤害。" };

	/// <summary>
	/// Stays null until initData assigns it.
	/// </summary>
	private UpgradeData CurrentUpgradeData;
	
	public void initData(){
		
		// Resources.Load returns null when no UpgradeData asset exists at this path, and the copy
		// below would then throw NullReferenceException.
		CurrentUpgradeData = Resources.Load<UpgradeData> ("UI/UpgradeData");

		initPetNeedMoney ();
	
	}

	private void initPetNeedMoney(){
	
		// The dimensions of Hero_NeedMoney bound all four hero tables, which works only while all
		// four stay 8x8.
		for (int i = 0; i < Hero_NeedMoney.GetLength(0); i++) {
			for(int j = 0; j < Hero_NeedMoney.GetLength(1); j++){
				// Row i takes the set numbered i + 1. If a row is added to the arrays without a
				// matching case, that row keeps zeros.
				switch(i){
				case 0:
					Hero_NeedMoney[i,j] = CurrentUpgradeData.Hero_NeedMoney_1[j];
					HeroLevel_Life[i,j] = CurrentUpgradeData.HeroLevel_Life_1[j];
					HeroScoreAddition[i,j] = CurrentUpgradeData.HeroScoreAddition_1[j];
					HeroCoinAddition[i,j] = CurrentUpgradeData.HeroCoinAddition_1[j];
					break;
				case 1:
					Hero_NeedMoney[i,j] = CurrentUpgradeData.Hero_NeedMoney_2[j];
					HeroLevel_Life[i,j] = CurrentUpgradeData.HeroLevel_Life_2[j];
					HeroScoreAddition[i,j] = CurrentUpgradeData.HeroScoreAddition_2[j];
					HeroCoinAddition[i,j] = CurrentUpgradeData.HeroCoinAddition_2[j];
					break;
				case 2:
					Hero_NeedMoney[i,j] = CurrentUpgradeData.Hero_NeedMoney_3[j];
					HeroLevel_Life[i,j] = CurrentUpgradeData.HeroLevel_Life_3[j];
					HeroScoreAddition[i,j] = CurrentUpgradeData.HeroScoreAddition_3[j];
					HeroCoinAddition[i,j] = CurrentUpgradeData.HeroCoinAddition_3[j];
					break;
				case 3:
					Hero_NeedMoney[i,j] = CurrentUpgradeData.Hero_NeedMoney_4[j];
					HeroLevel_Life[i,j] = CurrentUpgradeData.HeroLevel_Life_4[j];
					HeroScoreAddition[i,j] = CurrentUpgradeData.HeroScoreAddition_4[j];
					HeroCoinAddition[i,j] = CurrentUpgradeData.HeroCoinAddition_4[j];
					break;
				case 4:
					Hero_NeedMoney[i,j] = CurrentUpgradeData.Hero_NeedMoney_5[j];
					HeroLevel_Life[i,j] = CurrentUpgradeData.HeroLevel_Life_5[j];
					HeroScoreAddition[i,j] = CurrentUpgradeData.HeroScoreAddition_5[j];
					HeroCoinAddition[i,j] = CurrentUpgradeData.HeroCoinAddition_5[j];
					break;
				case 5:
					Hero_NeedMoney[i,j] = CurrentUpgradeData.Hero_NeedMoney_6[j];
					HeroLevel_Life[i,j] = CurrentUpgradeData.HeroLevel_Life_6[j];
					HeroScoreAddition[i,j] = CurrentUpgradeData.HeroScoreAddition_6[j];
					HeroCoinAddition[i,j] = CurrentUpgradeData.HeroCoinAddition_6[j];
					break;
				case 6:
					Hero_NeedMoney[i,j] = CurrentUpgradeData.Hero_NeedMoney_7[j];
					HeroLevel_Life[i,j] = CurrentUpgradeData.HeroLevel_Life_7[j];
					HeroScoreAddition[i,j] = CurrentUpgradeData.HeroScoreAddition_7[j];
					HeroCoinAddition[i,j] = CurrentUpgradeData.HeroCoinAddition_7[j];
					break;
				case 7:
					Hero_NeedMoney[i,j] = CurrentUpgradeData.Hero_NeedMoney_8[j];
					HeroLevel_Life[i,j] = CurrentUpgradeData.HeroLevel_Life_8[j];
					HeroScoreAddition[i,j] = CurrentUpgradeData.HeroScoreAddition_8[j];
					HeroCoinAddition[i,j] = CurrentUpgradeData.HeroCoinAddition_8[j];
					break;
				}

			}

		}
		// Bounds come from HeroSkillTime itself (6x8), so source sets _1 and _2 are never read
		// here.
		for (int i = 0; i < HeroSkillTime.GetLength(0); i++) {
			for(int j = 0; j < HeroSkillTime.GetLength(1); j++){
				switch(i){
				case 0:
					HeroSkillTime[i,j] = CurrentUpgradeData.HeroSkillTime_3[j];
					
					break;
				case 1:

					HeroSkillTime[i,j] = CurrentUpgradeData.HeroSkillTime_4[j];


					break;
				   
				case 2:

					HeroSkillTime[i,j] = CurrentUpgradeData.HeroSkillTime_5[j];
					
					break;
					
				case 3:

					HeroSkillTime[i,j] = CurrentUpgradeData.HeroSkillTime_6[j];


					break;
					
				case 4:

					HeroSkillTime[i,j] = CurrentUpgradeData.HeroSkillTime_7[j];

					break;
				
				case 5:

					HeroSkillTime[i,j] = CurrentUpgradeData.HeroSkillTime_8[j];

					break;
				}
				
			}
			
		}
		//Pet
		
		for (int i = 0; i < Pet_NeedMoney.GetLength(0); i++) {
			// Pet_NeedMoney's 5x20 shape also bounds PetCoinAddition and PetScoreAddition. Rows 3
			// and 4 copy set _3, so they end up identical to row 2.
			for(int j = 0; j < Pet_NeedMoney.GetLength(1); j++){
				switch(i){
				case 0:
					Pet_NeedMoney[i,j] = CurrentUpgradeData.Pet_NeedMoney_1[j];
					PetCoinAddition[i,j] = CurrentUpgradeData.PetCoinAddition_1[j];
					PetScoreAddition[i,j] = CurrentUpgradeData.PetScoreAddition_1[j];
					break;
				case 1:
					Pet_NeedMoney[i,j] = CurrentUpgradeData.Pet_NeedMoney_2[j];
					PetCoinAddition[i,j] = CurrentUpgradeData.PetCoinAddition_2[j];
					PetScoreAddition[i,j] = CurrentUpgradeData.PetScoreAddition_2[j];
					break;
				case 2:
					Pet_NeedMoney[i,j] = CurrentUpgradeData.Pet_NeedMoney_3[j];
					PetCoinAddition[i,j] = CurrentUpgradeData.PetCoinAddition_3[j];
					PetScoreAddition[i,j] = CurrentUpgradeData.PetScoreAddition_3[j];
					break;
				case 3:
					Pet_NeedMoney[i,j] = CurrentUpgradeData.Pet_NeedMoney_3[j];
					PetCoinAddition[i,j] = CurrentUpgradeData.PetCoinAddition_3[j];
					PetScoreAddition[i,j] = CurrentUpgradeData.PetScoreAddition_3[j];
					break;
				case 4:
					Pet_NeedMoney[i,j] = CurrentUpgradeData.Pet_NeedMoney_3[j];
					PetCoinAddition[i,j] = CurrentUpgradeData.PetCoinAddition_3[j];
					PetScoreAddition[i,j] = CurrentUpgradeData.PetScoreAddition_3[j];
					break;
					

				}
				
			}
			
		}
		// Rows 1, 2 and 3 end up identical because they all copy PetSkillTime_3.
		for (int i = 0; i < PetSkillTime.GetLength(0); i++) {
			for(int j = 0; j < PetSkillTime.GetLength(1); j++){
				switch(i){
				case 0:
					PetSkillTime[i,j] = CurrentUpgradeData.PetSkillTime_2[j];
					
					break;
				case 1:
					
					PetSkillTime[i,j] = CurrentUpgradeData.PetSkillTime_3[j];
					
					
					break;
					
				case 2:
					
					PetSkillTime[i,j] = CurrentUpgradeData.PetSkillTime_3[j];
					
					break;
					
				case 3:
					
					PetSkillTime[i,j] = CurrentUpgradeData.PetSkillTime_3[j];
					
					
					break;
					
				}
				
			}
			
		}
	}
	
}
