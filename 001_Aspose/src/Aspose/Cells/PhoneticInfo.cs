/*
 * Holds phonetic display settings: a font id, a list of ranges in Sqref, and one Option byte. Bits
 * 0-1 of Option encode the phonetic type and bits 2-3 the alignment, and the two properties decode
 * and re-encode them.
 */
using System.Collections;

namespace Aspose.Cells
{
	internal class PhoneticInfo
	{		
		internal int FontId;

		/// <summary>
		/// Default 5 is binary 101, so the type bits 01 read as FullWidthKatakana and the alignment
		/// bits 01 read as Left.
		/// </summary>
		internal byte Option = 5;

		internal ArrayList Sqref; 

		internal PhoneticInfo()
		{
			Sqref = new ArrayList();
		}

		
		internal PhoneticAlignmentType Alignment{
			get
			{
				// Bits 2-3 are shifted down; for example, Option 9 (1001) yields 2, which is
				// Center.
				switch((Option&12)>>2)
				{
					case 0:
						return PhoneticAlignmentType.NoControl;
					case 1:
						return PhoneticAlignmentType.Left;
					case 2:
						return PhoneticAlignmentType.Center;
					case 3:
						return PhoneticAlignmentType.Distributed;
					default:
						return PhoneticAlignmentType.Left;
				}
			}
			set
			{
				byte option =0;
				switch(value)
				{
					case PhoneticAlignmentType.NoControl:
						option=0;
						break;
					case PhoneticAlignmentType.Left:
						option=1;
						break;
					case PhoneticAlignmentType.Center:
						option=2;
						break;
					case PhoneticAlignmentType.Distributed:
						option=3;
						break;
				}
				// Mask 51 (110011) clears bits 2-3 but keeps the type bits 0-1 and bits 4-5,
				// before the new alignment is ORed in.
				Option &= 48+3;
				Option |= (byte)(option<<2);
			}
		}

		internal PhoneticType PhoneticType
		{
			get
			{
				switch(Option&3)
				{
					case 0:
						return PhoneticType.HalfWidthKatakana;
					case 1:
						return PhoneticType.FullWidthKatakana;
					case 2:
						return PhoneticType.Hiragana;
					case 3:
						return PhoneticType.None;
					default:
						return PhoneticType.FullWidthKatakana;
				}
			}
			set
			{
				byte option= 0;
				switch(value)
				{
					case PhoneticType.HalfWidthKatakana:
						option=0;
						break;
					case PhoneticType.FullWidthKatakana:
						option=1;
						break;
					case PhoneticType.Hiragana:
						option=2;
						break;
					case PhoneticType.None:
						option=3;
						break;
				}
				// Mask 60 (111100) clears the type bits 0-1 but keeps the alignment bits 2-3 and
				// bits 4-5.
				Option&=48+12;
				Option |= option;
			}
		}

	}
}
