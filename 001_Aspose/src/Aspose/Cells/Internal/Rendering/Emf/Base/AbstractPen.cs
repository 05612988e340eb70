/*
 * Decodes parts of an integer pen style into System.Drawing values. Bits 0xF000 select the line
 * join, bits 0x0F00 select the cap, and the low byte selects the dash pattern.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Base
{
	using System.Drawing.Drawing2D;

	internal abstract class AbstractPen:EMFConstants
	{
		protected LineJoin getJoin(int penStyle)
		{
			switch (penStyle & 0xF000)
			{
                case 0x0000 :
					return LineJoin.Round;
                case 0x1000 :
					return LineJoin.Bevel;
                case 0x2000 :
					return LineJoin.Miter;
                // Any join value not listed, such as 0x3000, falls back to Round, as cap values
                // 0x0300 and above also do in getCap.
                default :
					return LineJoin.Round;
			}
		}

		protected LineCap getCap(int penStyle)
		{
			switch (penStyle & 0x0F00)
			{
                case 0x0000 :
					return LineCap.Round;
                case 0x0100 :
					return LineCap.Square;
				case 0x0200 :
					return LineCap.Flat;
				default :
					return LineCap.Round;
			}
		}

		/// <summary>
		/// Low-byte values 0, 5, 6 and anything unmatched return null, meaning no dash array. Value
		/// 7 copies the caller's int array into floats, so {3, 1} becomes {3f, 1f}; it returns null
		/// when that array is null or empty.
		/// </summary>
		protected float[] getDash(int penStyle, int[] style)
		{
			switch (penStyle & 0xFF)
			{
                case 0x00 :
					return null;
                case 0x01 :
					return new float[]{5, 5};
                case 0x02 :
					return new float[]{1, 2};
				case 0x03 :
					return new float[]{5, 2, 1, 2};
				case 0x04 :
					return new float[]{5, 2, 1, 2, 1, 2};
				case 0x06 :
					return null;
				case 0x05 :
					return null;
                case 0x07 :
					if (style != null && style.Length > 0)
					{
						float[] result = new float[style.Length];
						for (int i = 0; i < style.Length; i++)
						{
							result[i] = style[i];
						}
						return result;
					}
					return null;
				default :
					return null;
			}
		}
	}
}
