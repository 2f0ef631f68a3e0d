/*
 * Spine texture hook: Load receives an atlas page and a path, and Unload receives the texture
 * object to release.
 */
namespace Spine {
	public interface TextureLoader {
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}
}
