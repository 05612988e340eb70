/*
 * Writes a 12-byte EMF+ record of id 0x401F that carries the hint value in its flags word and has
 * no payload.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal class EmfPlusSetTextRenderingHint:EmfPlusRecord
	{
		private int hint;

		public EmfPlusSetTextRenderingHint(int hint)
		{
			this.hint = hint;
		}

		public override int getId()
		{
			return 0x401F;
		}

		public override int size()
		{
			return 12;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x401F);
			boos.writeWORD(hint);
			boos.writeDWORD(12);
			boos.writeDWORD(0);
			return 12;
		}
	}
}
