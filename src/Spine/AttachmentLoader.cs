using System;

namespace Spine {
	/// <summary>
	/// Each factory may return null. Callers must then skip that attachment instead of using it.
	/// </summary>
	public interface AttachmentLoader {
		/** @return May be null to not load any attachment. */
		RegionAttachment NewRegionAttachment (Skin skin, String name, String path);

		/** @return May be null to not load any attachment. */
		MeshAttachment NewMeshAttachment (Skin skin, String name, String path);

		/** @return May be null to not load any attachment. */
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, String name);

		/** @return May be null to not load any attachment. */
		PathAttachment NewPathAttachment (Skin skin, String name);
	}
}
