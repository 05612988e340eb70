/*
 * Writes a 36-byte EMF+ record that fills exactly one rectangle, given either by brush id or by an
 * ARGB color marked with flag 0x8000.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using System.Drawing;

	internal class EmfPlusFillRects:EmfPlusRecord
	{
		private int flags;
		private int brushId;
		private Rectangle rect;

		public EmfPlusFillRects(Color color, Rectangle rect)
		{
			flags |= 0x8000;
			brushId = color.ToArgb();
			this.rect = rect;
		}

		public EmfPlusFillRects(int brushId, Rectangle rect)
		{
			this.brushId = brushId;
			this.rect = rect;
		}

		public override int getId()
		{
			return 0x400A;
		}

		public override int size()
		{
			return 12 + 4 + 4 + 16*1;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x400A);
			boos.writeWORD(flags);
			boos.writeDWORD(12 + 4 + 4 + 16*1);
			boos.writeDWORD(4 + 4 + 16*1);

			boos.writeDWORD(brushId);
			// Rectangle count, always 1 here to match the 16*1 bytes in the sizes.
			boos.writeDWORD(1);

			// Integer coordinates are written as floats.
			boos.writeFLOAT(rect.X);
			boos.writeFLOAT(rect.Y);
			boos.writeFLOAT(rect.Width);
			boos.writeFLOAT(rect.Height);

			return 12 + 4 + 4 + 16*1;
		}
	}
}
