/*
 * Writes a 12-byte EMF+ record whose flags word holds the mode shifted left 8 bits above the path
 * id. For example, mode 1 with path 3 gives 0x0103.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal class EmfPlusSetClipPath:EmfPlusRecord
	{
		private int flags;

		public EmfPlusSetClipPath(int mode, int pathId)
		{
			flags = (mode << 8) | pathId;
		}

		public override int getId()
		{
			return 0x4033;
		}

		public override int size()
		{
			return 12;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(getId());
			boos.writeWORD(flags);
			boos.writeDWORD(size());
			boos.writeDWORD(0);
			return 12;
		}
	}
}
