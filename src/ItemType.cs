/// <summary>
/// Item kinds where None is -1 and Coin is 0; UIToolBuff maps six of them to buff slots.
/// </summary>
public enum ItemType
{
	None = -1,
	Coin = 0,
	Magnet = 1,
	DoubleCoin = 2,
	Accelerator = 3,
	Shield = 4,
	JumpPad = 5,
	SuperShield = 6,
	Jetpack = 7,
	Giant = 8
}
