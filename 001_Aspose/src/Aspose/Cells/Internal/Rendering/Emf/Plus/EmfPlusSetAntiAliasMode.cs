/*
 * Writes a 12-byte EMF+ record that packs the smoothing mode into the flags word. The enum value
 * is shifted left one bit, with bit 0 set for HighQuality and AntiAlias.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using System.Drawing.Drawing2D;

	internal class EmfPlusSetAntiAliasMode:EmfPlusRecord
	{
		private SmoothingMode smoothingMode;

		public EmfPlusSetAntiAliasMode(SmoothingMode smoothingMode)
		{
			this.smoothingMode = smoothingMode;
		}

		public override int getId()
		{
			return 0x401E;
		}

		public override int size()
		{
			return 12;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x401E);
			// encoding mode and antialiasing into 2bytes
			switch (smoothingMode)
			{
				case SmoothingMode.HighQuality :
				case SmoothingMode.AntiAlias :
					// For example, AntiAlias (enum value 4) gives 4 << 1 | 1 = 9.
					boos.writeWORD((int) smoothingMode << 1 | 1);
					break;
				default :
					boos.writeWORD((int) smoothingMode << 1);
					break;
			}
			boos.writeDWORD(12);
			boos.writeDWORD(0);

			return 12;
		}
	}
}
