/*
 * Spine blend modes: normal, additive, multiply and screen, with lowercase member names.
 */
namespace Spine {
	public enum BlendMode {
		normal, additive, multiply, screen
	}
}
