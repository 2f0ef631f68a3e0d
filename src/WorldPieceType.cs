/// <summary>
/// World piece kinds: four difficulty tiers plus in, out, tutorial and bonus pieces.
/// </summary>
public enum WorldPieceType
{
	PieceEasy,
	PieceNormal,
	PieceHard,
	PieceHell,
	PieceIn,
	PieceOut,
	PieceTutorial,
	PieceBonus
}
