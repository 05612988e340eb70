/*
 * Writes a fixed 12-byte EMF+ record of id 0x4031 with no flags and no payload.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal class EmfPlusResetClip:EmfPlusRecord
	{
		public override int getId()
		{
			return 0x4031;
		}

		public override int size()
		{
			return 12;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(getId());
			boos.writeWORD(0);
			boos.writeDWORD(size());
			boos.writeDWORD(0);
			return 12;
		}
	}
}
