/*
 * Wraps pre-encoded record bytes that are written as-is. The id is read little-endian from the
 * first two bytes, and the size is the array length.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal class EmfPlusStaticData:EmfPlusRecord
	{
		private byte[] data;

		public EmfPlusStaticData(byte[] data)
		{
			this.data = data;
		}

		public override int getId()
		{
			return data[0] | (data[1] << 8);
		}

		public override int size()
		{
			return data.Length;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeBYTE(data);
			return data.Length;
		}
	}
}
