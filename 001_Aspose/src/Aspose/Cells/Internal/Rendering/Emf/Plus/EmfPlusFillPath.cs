/*
 * Writes a 16-byte EMF+ fill-path record whose flags word holds the path id. The payload is a
 * brush object id, or an ARGB color when the Color constructor sets flag 0x8000.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using System.Drawing;

	internal class EmfPlusFillPath:EmfPlusRecord
	{
		private int flags;
		private int brushId;

		public EmfPlusFillPath(int pathId, int brushId)
		{
			flags = pathId;
			this.brushId = brushId;
		}

		public EmfPlusFillPath(int pathId, Color color)
		{
			flags = 0x8000 | pathId;
			brushId = color.ToArgb();
		}

		public override int getId()
		{
			return 0x4014;
		}

		public override int size()
		{
			return 12 + 4;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x4014);
			boos.writeWORD(flags);
			boos.writeDWORD(12 + 4);
			boos.writeDWORD(4);

			boos.writeDWORD(brushId);
			return 12 + 4;
		}
	}
}
