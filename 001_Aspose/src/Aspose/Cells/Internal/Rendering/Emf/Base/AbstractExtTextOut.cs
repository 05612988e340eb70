/*
 * Base for EMF text-output tags. write emits the bounds rectangle, the mode, and the two float
 * scales, then delegates to the Text object that each subclass supplies through getText.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Base
{
	using System.Drawing;

	internal abstract class AbstractExtTextOut:EMFTag, EMFConstants
	{
		private Rectangle bounds;
		private int mode;
		private float xScale;
		private float yScale;

		public abstract Text getText();

		protected AbstractExtTextOut(int id, int version, Rectangle bounds, int mode, float xScale, float yScale):base(id, version)
		{
			this.bounds = bounds;
			this.mode = mode;
			this.xScale = xScale;
			this.yScale = yScale;
		}

		public override void  write(int tagID, ByteOrderOutputStream emf)
		{
			emf.writeRECTL(bounds);
			emf.writeDWORD(mode);
			emf.writeFLOAT(xScale);
			emf.writeFLOAT(yScale);
			getText().write(emf);
		}
	}
}
