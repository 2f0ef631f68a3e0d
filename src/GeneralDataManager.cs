/*
 * Holds each timed power-up's duration and the star add value, with built-in defaults until Init
 * overwrites them from PlayData tool values; GetPowerUpLastTime maps an item type to its duration.
 */
using UnityEngine;

public class GeneralDataManager : SingletonObject<GeneralDataManager> {

	public float MagnetLastTime = 10f;
	public float ShieldLastTime = 10f;
	public float SuperShieldTime = 10f;
	public float DoubleCoinLastTime = 10f;
	public float AcceleratorLastTime = 1f;
	public float JetpackLastTime = 10f;
	public float GiantLastTime = 10f;
	public float StarAddValue = 1f;

	public float GetPowerUpLastTime(ItemType type)
	{
		switch(type)
		{
		case ItemType.Magnet:
			return MagnetLastTime;
		case ItemType.DoubleCoin:
			return DoubleCoinLastTime;
		case ItemType.Shield:
			return ShieldLastTime;
		case ItemType.SuperShield:
			return SuperShieldTime;
		case ItemType.Accelerator:
			return AcceleratorLastTime;
		case ItemType.Jetpack:
			return JetpackLastTime;
		case ItemType.Giant:
			return GiantLastTime;
		}
		// -1 is returned for any other type; a timer given -1 ends on its first update and never
		// reports an active power-up.
		return -1f;
	}

	public void Init ()
	{
		// Accelerator is not loaded here and keeps its default of 1 s.
		MagnetLastTime= PlayData.CheckToolValue (PlayData.ToolID.Magnet);
		DoubleCoinLastTime= PlayData.CheckToolValue (PlayData.ToolID.DoubleCoin);
		ShieldLastTime=PlayData.CheckToolValue (PlayData.ToolID.Shield);
		SuperShieldTime = PlayData.CheckToolValue (PlayData.ToolID.SuperShield);
		JetpackLastTime = PlayData.CheckToolValue (PlayData.ToolID.Jetpack);
		GiantLastTime = PlayData.CheckToolValue (PlayData.ToolID.Giant);

		StarAddValue = PlayData.CheckToolValue (PlayData.ToolID.Star);
	}
}
