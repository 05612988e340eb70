/*
 * Writes an EMF+ string-drawing record. The brush is either an object id or, with the Color
 * constructor, an ARGB value marked by 0x8000 in the flags word, which also carries the font id.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using System.Drawing;

	using System;
	internal class EmfPlusDrawString:EmfPlusRecord
	{
		private int brushId;
		private int flags;
		private int formatId;
		private String value;
		private Rectangle bounds;

		public EmfPlusDrawString(int brushId, int fontId, int formatId, String value, Rectangle bounds)
		{
			this.brushId = brushId;
			this.formatId = formatId;
			this.value = value;
			this.bounds = bounds;
			flags = fontId;
		}

		public EmfPlusDrawString(Color color, int fontId, int formatId, String value, Rectangle bounds)
		{
			brushId = color.ToArgb();
			this.formatId = formatId;
			this.value = value;
			this.bounds = bounds;
			flags = 0x8000 | fontId;
		}

		public override int getId()
		{
			return 0x401C;
		}

		public override int size()
		{
			// Odd-length strings get 2 pad bytes to keep the record 4-byte aligned. For example,
			// "abc" gives 40 + 2 + 6 = 48.
			return 12 + 4+4+4+16 + ((value.Length & 1)!=0 ? 2 : 0) + value.Length*2;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x401C);
			boos.writeWORD(flags);
			int recordSize = size();
			boos.writeDWORD(recordSize);
			boos.writeDWORD(recordSize - 12);
			boos.writeDWORD(brushId);
			boos.writeDWORD(formatId);
			boos.writeDWORD(value.Length);
			boos.writeRECTF(bounds);
			boos.writeWCHAR(value);
			// This padding matches the 2 bytes counted in size.
			if ((value.Length&1)!=0)
			{
				boos.writeWORD(0);
			}
			return recordSize;
		}
	}
}
