/*
 * Writes a 36-byte EMF+ record holding a 24-byte matrix. setTransform lets the same instance be
 * reused with another matrix.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using System.Drawing.Drawing2D;

	internal class EmfPlusTransformMultiply:EmfPlusRecord
	{
		private Matrix transform;
		private bool leftMultiply;

		public EmfPlusTransformMultiply(Matrix transform, bool leftMultiply)
		{
			this.transform = transform;
			this.leftMultiply = leftMultiply;
		}

		public void setTransform(Matrix transform, bool leftMultiply)
		{
			this.transform = transform;
			this.leftMultiply = leftMultiply;
		}

		public override int getId()
		{
			return 0x402C;
		}

		public override int size()
		{
			return 12 + 24;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x402C);
			// Flag 0x2000 is set only when leftMultiply is false; left multiplication leaves the
			// flags word at 0.
			boos.writeWORD(leftMultiply ? 0 : 0x2000);
			boos.writeDWORD(12 + 24);
			boos.writeDWORD(24);

			boos.writeXFORM(transform);

			return 12 + 24;
		}
	}
}
