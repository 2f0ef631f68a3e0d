/*
 * A Spine contract for anything that is stepped by a parameterless Update call.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
