/*
 * A Spine position is given either as a fixed value or as a percentage, with Fixed as the default.
 */
namespace Spine {
	public enum PositionMode {
		Fixed, Percent
	}
}
