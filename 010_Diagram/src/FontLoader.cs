/*
 * Fills the font collection from the context record in one of three ways, chosen by comparing
 * fontSource with two string-table entries. The first two ways read the context's FaceName
 * attribute segments and take the font name from offset 4, or from offset 6. When byte 2 is 128,
 * the second way decodes the name with code page 932. Otherwise the child chunks with header code
 * 215 are parsed as fixed-layout font records. These give flags, a name, four range ints, two
 * charset ints and ten single bytes. Each font is added in the order found.
 */
using System;
using System.Text;

internal sealed class FontLoader : ExecutableStep
{
	/// <summary>
	/// Only this string picks the parsing branch in Execute2. Any value that matches neither entry
	/// falls through to the chunk parser.
	/// </summary>
	private string fontSource;

	private Aspose.Diagram.FontCollection fonts;

	public FontLoader(Aspose.Diagram.FontCollection e, RecordNode f, string i) : base(e.adth(), f)
	{
		this.fonts = e;
		this.fontSource = i;
	}

	protected override void Execute2()
	{
		if (this.fontSource != StringTable.GetString2(-231446390))
		{
			if (this.fontSource != StringTable.GetString2(-231422036))
			{
				ChunkCollection chunks = this.GetContext().GetChildren();
				for (int i = 0; i < chunks.Count; i++)
				{
					RecordNode item = chunks[i];
					// Only child chunks whose header code is 215 are read as fonts. All other
					// chunks are skipped.
					if (item.GetHeader().wvq() != 215)
					{
						continue;
					}
					byte[] numArray = item.GetReader().oip();
					// The reads below reach byte 101, and records shorter than 106 bytes are
					// skipped without an error.
					if ((int)numArray.Length < 106)
					{
						continue;
					}
					Aspose.Diagram.Font font = new Aspose.Diagram.Font();
					font.Flags = BinaryConverter.ReadInt32(numArray, 0);
					font.Name = BinaryConverter.ReadUnicodeStringFrom(numArray, 4);
					Aspose.Diagram.Font flags = font;
					object[] objArray = new object[] { BinaryConverter.ReadInt32(numArray, 68), StringTable.GetString2(-231421870), BinaryConverter.ReadInt32(numArray, 72), StringTable.GetString2(-231421870), BinaryConverter.ReadInt32(numArray, 76), StringTable.GetString2(-231421870), BinaryConverter.ReadInt32(numArray, 80) };
					flags.UnicodeRanges = string.Concat(objArray);
					font.CharSets = string.Concat(BinaryConverter.ReadInt32(numArray, 84), StringTable.GetString2(-231421870), BinaryConverter.ReadInt32(numArray, 88));
					Aspose.Diagram.Font font1 = font;
					object[] item1 = new object[] { numArray[92], StringTable.GetString2(-231421870), numArray[93], StringTable.GetString2(-231421870), numArray[94], StringTable.GetString2(-231421870), numArray[95], StringTable.GetString2(-231421870), numArray[96], StringTable.GetString2(-231421870), numArray[97], StringTable.GetString2(-231421870), numArray[98], StringTable.GetString2(-231421870), numArray[99], StringTable.GetString2(-231421870), numArray[100], StringTable.GetString2(-231421870), numArray[101] };
					font1.Panos = string.Concat(item1);
					// ID is the chunk's position among all children, skipped ones included, so the
					// IDs can have gaps.
					font.ID = i;
					this.fonts.Add(font);
				}
				return;
			}
			for (int j = 0; j < this.GetContext().GetAttributes().Count; j++)
			{
				BlockSegment item2 = this.GetContext().GetAttributes()[j];
				if (item2.GetChunkObject() != VisioSectionType.FaceName)
				{
					continue;
				}
				byte[] numArray1 = item2.GetData();
				Aspose.Diagram.Font unknown = new Aspose.Diagram.Font();
				// When byte 2 is 128, the name is decoded with code page 932 from offset 6 and the
				// final byte is left out. Otherwise a null-terminated string is read from offset
				// 6.
				if (numArray1[2] != 128)
				{
					unknown.Name = BinaryConverter.ReadNullTerminatedString(numArray1, 6);
				}
				else
				{
					unknown.Name = System.Text.Encoding.GetEncoding(932).GetString(numArray1, 6, (int)numArray1.Length - 7);
				}
				// ID is the attribute index minus one, so a FaceName segment at index 0 gets ID
				// -1.
				unknown.ID = j - 1;
				this.fonts.Add(unknown);
			}
		}
		else
		{
			for (int k = 0; k < this.GetContext().GetAttributes().Count; k++)
			{
				BlockSegment item3 = this.GetContext().GetAttributes()[k];
				if (item3.GetChunkObject() != VisioSectionType.FaceName)
				{
					continue;
				}
				byte[] numArray2 = item3.GetData();
				Aspose.Diagram.Font faceFont = new Aspose.Diagram.Font();
				faceFont.Name = BinaryConverter.ReadNullTerminatedString(numArray2, 4);
				faceFont.ID = k - 1;
				this.fonts.Add(faceFont);
			}
			return;
		}
	}
}
