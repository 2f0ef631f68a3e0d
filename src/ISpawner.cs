/// <summary>
/// Represents an object which spawn another object.
/// </summary>
public interface ISpawner
{
	/// <summary>
	/// Called when a object be spawned.
	/// </summary>
	void OnSpawned();

	/// <summary>
	/// Called when a object be despawned.
	/// </summary>
	void OnDespawned();
}
