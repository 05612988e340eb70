/*
 * Writes a 36-byte EMF+ record carrying a 24-byte matrix.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using Matrix = System.Drawing.Drawing2D.Matrix;

	internal class EmfPlusTransformSet:EmfPlusRecord
	{
		private Matrix transform1;

		public EmfPlusTransformSet(Matrix transform)
		{
			transform1 = transform;
		}

		public override EmfPlusRecord deriveForDC()
		{
			// Clones the matrix so that later transform calls on either record leave the other
			// unchanged.
			return new EmfPlusTransformSet(transform1.Clone());
		}

		public void transform(Matrix transformAnother)
		{
			// Changes the stored matrix in place, so the record written later reflects the
			// product.
			transform1.Multiply(transformAnother);
		}

		public override int getId()
		{
			return 0x402A;
		}

		public override int size()
		{
			return 12 + 24;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x402A);
			boos.writeWORD(0);
			boos.writeDWORD(12 + 24);
			boos.writeDWORD(24);

			boos.writeXFORM(transform1);

			return 12 + 24;
		}
	}
}
