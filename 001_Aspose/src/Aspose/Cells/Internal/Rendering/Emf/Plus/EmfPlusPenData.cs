/*
 * Serializes pen settings for an EMF+ pen object. The constructor writes the unit and width, then
 * appends each optional field to a memory buffer and sets that field's bit in flags. writeData
 * later emits flags followed by the buffered bytes, so field order and flag bits must stay paired.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using System.Drawing.Drawing2D;

	using System;
	using MemoryStream = System.IO.MemoryStream;
	internal class EmfPlusPenData:EmfPlusRecord
	{
		public static readonly int UNIT_TYPE_WORLD = 0;
		public static readonly int UNIT_TYPE_DISPLAY = 1;
		public static readonly int UNIT_TYPE_PIXEL = 2;
		public static readonly int UNIT_TYPE_POINT = 3;
		public static readonly int UNIT_TYPE_INCH = 4;
		public static readonly int UNIT_TYPE_DOCUMENT = 5;
		public static readonly int UNIT_TYPE_MILLIMETER = 6;

		private int flags = 0;
		private byte[] data;

		public EmfPlusPenData(int unit, float width, int style, float[] dashData, Matrix transform)
		{
			MemoryStream bos = new MemoryStream();
			ByteOrderOutputStream ems = new ByteOrderOutputStream(bos, true);
			try
			{
				ems.writeDWORD(unit);
				ems.writeFloat(width);
				int penAlignment = style&0x0007;
				// A dash array or alignment 1, 2, 3 or 4 counts as dashed. Such pens get a dash cap
				// instead of start and end caps.
				bool hasDahedDashStyle = (dashData!=null && dashData.Length > 0) || penAlignment==1 || penAlignment==2 || penAlignment==3 || penAlignment==4;
				// start and end caps for pens without dashes
				if (!hasDahedDashStyle)
				{
					int dashCap = getCapType(style);
					// The same cap value is written twice, as the start cap (0x0002) and the end
					// cap (0x0004).
					if (dashCap > -1)
					{
						flags |= 0x0002 | 0x0004;
						ems.writeDWORD(dashCap);
						ems.writeDWORD(dashCap);
					}
				}
				// Only the bevel (0x1000) and round (0x0000) joins write a join field. Styles
				// 0x2000 and 0x3000 add nothing.
				switch (style&0x3000)
				{
					// Bevel join
					case 0x1000 :
						flags |= 0x0008;
						ems.writeDWORD(1);
						break;

						// Round joint
					case 0x0000 :
						flags |= 0x0008;
						ems.writeDWORD(2);
						break;
				}
				if (penAlignment >= 1 && penAlignment <= 4)
				{
					flags |= 0x0020;
					ems.writeDWORD(penAlignment);
				}
				if (hasDahedDashStyle)
				{
					int dashCap = getCapType(style);
					if (dashCap > -1)
					{
						flags |= 0x0040;
						ems.writeDWORD(dashCap);
					}
				}
				if ((dashData!=null) && (dashData.Length > 0))
				{
					flags |= 0x0100;
					ems.writeDWORD(dashData.Length);
					for (int i = 0; i < dashData.Length; ++i)
					{
						ems.writeFloat(dashData[i]);
					}
				}
			}
			catch (Exception e)
			{
				// Wraps any write failure so callers see one exception type, with the cause
				// inside.
				throw new Exception("Fail to create EmfPlusPenData", e);
			}
			data = bos.ToArray();
		}

		private int getCapType(int style)
		{
			// Maps cap bits 0x0100 to 1 and 0x0000 to 2. Anything else (0x0200, 0x0300) maps to
			// -1, and then no cap field is written.
			switch (style&0x0300)
			{
				case 0x0100 :
					return 1;
				case 0x0000 :
					return 2;
				default :
					return -1;
			}
		}

		public override int getId()
		{
			return 0x4008;
		}

		/// <summary>
		/// 4 bytes of flags plus the buffered fields. For example, unit, width, two caps and a
		/// round join give 4 + 20 = 24.
		/// </summary>
		public override int size()
		{
			return 4 + data.Length;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeDWORD(flags);
			boos.writeByte(data);
			return 4 + data.Length;
		}
	}
}
