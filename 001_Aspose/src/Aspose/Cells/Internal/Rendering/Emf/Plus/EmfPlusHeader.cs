/*
 * Writes the 28-byte EMF+ header record. After the 12-byte record header come VERSION, the value
 * 1, and the logical DPI pair, which defaults to 96 by 96; the flags word is also 1.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal class EmfPlusHeader:EmfPlusRecord
	{
		private int LogicalDpiX;
		private int LogicalDpiY;

		public EmfPlusHeader():this(96, 96)
		{
		}

		public EmfPlusHeader(int LogicalDpiX, int LogicalDpiY)
		{
			this.LogicalDpiX = LogicalDpiX;
			this.LogicalDpiY = LogicalDpiY;
		}

		public override int getId()
		{
			return 0x4001;
		}

		public override int size()
		{
			return 28;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x4001);
			boos.writeWORD(1);
			boos.writeDWORD(28);
			boos.writeDWORD(16);

			// Header
			boos.writeDWORD(EmfPlusObject.VERSION);
			boos.writeDWORD(1);
			boos.writeDWORD(LogicalDpiX);
			boos.writeDWORD(LogicalDpiY);

			return 28;
		}
	}
}
