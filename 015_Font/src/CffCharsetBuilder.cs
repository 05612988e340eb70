/*
 * Fills a WordTable with a glyph-to-code map read from a CFF charset, then builds its inverse.
 * Primary words get one entry per charstring. Offsets 0, 1 and 2 select a shared table from
 * SharedServices, while larger offsets are read from the stream in format 0, 1 or 2. Secondary
 * words then map each code back to a glyph index.
 */
using Aspose.Font.Cff;

internal sealed class CffCharsetBuilder
{
	private OffsetStreamReader reader;

	private CffFont font;

	public CffCharsetBuilder(CffFont font, OffsetStreamReader reader)
	{
		this.reader = reader;
		this.font = font;
	}

	public void BuildCharset(WordTable table)
	{
		int num = this.font.GetTopDictionary().GetCharStrings().GetCount();
		table.SetPrimaryWords(new ushort[num]);
		if (this.font.GetTopDictionary().GetCharset().GetOffset() > 2L)
		{
			this.reader.Seek(this.font.GetTopDictionary().GetCharset().GetOffset());
			byte b = this.reader.ReadUInt8();
			if (b != 0)
			{
				// In formats 1 and 2 each range is a first code plus a count of extra codes, read
				// as uint8 or uint16. A first code of 5 with a count of 2 gives codes 5, 6, 7 to
				// the next three glyphs. Glyph 0 keeps 0, and any other format byte leaves every
				// entry zero.
				if (b == 1 || b == 2)
				{
					int num2 = 1;
					int num3;
					while (num2 < num)
					{
						ushort num4 = this.reader.ReadUInt16Copy();
						if (b == 1)
						{
							num3 = (int)this.reader.ReadUInt8();
						}
						else
						{
							num3 = (int)this.reader.ReadUInt16Copy();
						}
						int num5 = 0;
						while (num2 < num && num5 <= num3)
						{
							table.GetPrimaryWords()[num2] = num4;
							num5++;
							num2++;
							num4 += 1;
						}
					}
				}
			}
			else
			{
				// Format 0 stores one uint16 per glyph, starting at glyph 1.
				for (int i = 1; i < num; i++)
				{
					table.GetPrimaryWords()[i] = this.reader.ReadUInt16();
				}
			}
		}
		else
		{
			switch ((int)this.font.GetTopDictionary().GetCharset().GetOffset())
			{
			case 0:
			{
				for (int j = 0; j < num; j++)
				{
					table.GetPrimaryWords()[j] = SharedServices.GetShared().PathBuilder().GetCode((byte)j);
				}
				break;
			}
			case 1:
			{
				for (int k = 0; k < num; k++)
				{
					table.GetPrimaryWords()[k] = SharedServices.GetShared().TextOptions().GetCode((byte)k);
				}
				break;
			}
			case 2:
			{
				for (int l = 0; l < num; l++)
				{
					table.GetPrimaryWords()[l] = SharedServices.GetShared().FontCache().GetCode((byte)l);
				}
				break;
			}
			}
		}
		ushort num6 = 0;
		for (int m = 0; m < num; m++)
		{
			if (table.GetPrimaryWords()[m] > num6)
			{
				num6 = table.GetPrimaryWords()[m];
			}
		}
		// Sizing at max+1 lets every code index the array; duplicate codes keep the later glyph
		// index.
		num6 += 1;
		table.SetSecondaryWords(new ushort[(int)num6]);
		for (int n = 0; n < (int)num6; n++)
		{
			table.GetSecondaryWords()[n] = 0;
		}
		for (int num7 = 0; num7 < num; num7++)
		{
			table.GetSecondaryWords()[(int)table.GetPrimaryWords()[num7]] = (ushort)num7;
		}
	}
}
