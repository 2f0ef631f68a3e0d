/*
 * A Spine constraint is an updatable item that also exposes an integer Order.
 */
namespace Spine {
	public interface IConstraint : IUpdatable {
		int Order { get; }
	}
}
