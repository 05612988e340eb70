/*
 * Base for EMF clip-path tags that store a single mode value, read back through getMode.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Base
{
	internal abstract class AbstractClipPath:EMFTag
	{
		private int mode;

		protected AbstractClipPath(int id, int version, int mode)
			:base(id, version)
		{
			this.mode = mode;
		}

		public int getMode()
		{
			return mode;
		}
	}
}
