/*
 * Writes a fixed 16-byte EMF+ draw-path record. The path id goes in the flags word and the pen id
 * is the 4-byte payload.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal class EmfPlusDrawPath:EmfPlusRecord
	{
		private int pathId;
		private int penId;

		public EmfPlusDrawPath(int pathId, int penId)
		{
			this.pathId = pathId;
			this.penId = penId;
		}

		public override int getId()
		{
			return 0x4015;
		}

		public override int size()
		{
			return 12 + 4;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x4015);
			boos.writeWORD(pathId);
			boos.writeDWORD(12 + 4);
			boos.writeDWORD(4);

			boos.writeDWORD(penId);

			return 12 + 4;
		}
	}
}
