/*
 * Image payloads for EMF+ image objects. EmfPlusImageData fixes the record id and leaves the image
 * type to subclasses. EmfPlusImageDataBitmap writes a 20-byte header followed by the pixel bytes,
 * padded to a multiple of 4.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal abstract class EmfPlusImageData:EmfPlusRecord
	{
		public abstract int getImageDataType();

		public override int getId()
		{
			return 0x4008;
		}
	}

	internal class EmfPlusImageDataBitmap:EmfPlusImageData
	{
		private int width;
		private int height;
		private int pixelFormat;
		private bool compressed = false;
		private byte[] data;

		public EmfPlusImageDataBitmap(int width, int height, int pixelFormat, byte[] data)
		{
			this.width = width;
			this.height = height;
			this.pixelFormat = pixelFormat;
			this.data = data;
		}

		/// <summary>
		/// In this form, width, height and pixelFormat stay 0 and the stride is written as 0.
		/// </summary>
		public EmfPlusImageDataBitmap(byte[] data)
		{
			compressed = true;
			this.data = data;
		}

		public override int getImageDataType()
		{
			return 0x1;
		}

		public override int size()
		{
			// Example: 10 data bytes give 20 + 10 + 2 = 32.
			return 20 + data.Length + ((4 - (data.Length%4))%4);
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeDWORD(width);
			boos.writeDWORD(height);
			// Stride is the 5 bits of pixelFormat starting at bit 19, multiplied by width.
			boos.writeDWORD(compressed ? 0 : (((int)((uint)pixelFormat >> 19))&0x1F)*width);
			boos.writeDWORD(pixelFormat);
			boos.writeDWORD(compressed ? 1 : 0);
			// write pixel data
			boos.writeByte(data);
			for (int i = (4 - (data.Length%4))%4; i > 0; i--)
			{
				boos.writeBYTE(0);
			}
			return 20 + data.Length + ((4 - (data.Length%4))%4);
		}
	}
}
