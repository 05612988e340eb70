/*
 * Writes a 16-byte EMF+ record of id 0x4025 whose 4-byte payload is the index passed to the
 * constructor.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal class EmfPlusSaveDC:EmfPlusRecord
	{
		private int index;

		public EmfPlusSaveDC(int index)
		{
			this.index = index;
		}

		public override int getId()
		{
			return 0x4025;
		}

		public override int size()
		{
			return 12 + 4;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x4025);
			boos.writeWORD(0);
			boos.writeDWORD(12 + 4);
			boos.writeDWORD(4);

			boos.writeDWORD(index);

			return 12 + 4;
		}
	}
}
