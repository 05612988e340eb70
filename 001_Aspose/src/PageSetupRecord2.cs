/*
 * Builds a record with tag 2204 that holds the even-page and first-page headers and footers of a
 * page setup. Populate sizes Data first and then fills it. Bytes 0–1 repeat the tag little-endian
 * (156 + 8×256 = 2204). Bytes 12–27 take the optional 16-byte guid, byte 28 a value from cgeu, and
 * bytes 30–37 four 2-byte lengths. From byte 38, each present string is written as a 2-byte
 * length, a flag byte of 1 and its UTF-16 text. ConcatSections joins the non-null strings into one
 * and returns null when nothing is left.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class PageSetupRecord2 : TaggedBlock
{
	internal PageSetupRecord2()
	{
		SetTag(2204);
	}

	[BoolFlag(true)]
	internal void Populate(PageSetup pageSetup, byte[] guid)
	{
		string evenHeader = pageSetup.cgeg(true, HeaderFooterPart.Even);
		// An empty part counts as absent, so it adds no bytes and its length slot stays 0.
		if (evenHeader == string.Empty)
		{
			evenHeader = null;
		}
		string evenFooter = pageSetup.cgeg(false, HeaderFooterPart.Even);
		if (evenFooter == string.Empty)
		{
			evenFooter = null;
		}
		string firstHeader = pageSetup.cgeg(true, HeaderFooterPart.First);
		if (firstHeader == string.Empty)
		{
			firstHeader = null;
		}
		string firstFooter = pageSetup.cgeg(false, HeaderFooterPart.First);
		if (firstFooter == string.Empty)
		{
			firstFooter = null;
		}
		SetSize(38);
		if (evenHeader != null)
		{
			// Each present string adds 3 + 2 × length bytes; for example, an even header "ab" on
			// its own gives 38 + 3 + 4 = 45.
			SetSize((short)(GetSize() + (3 + evenHeader.Length * 2)));
		}
		if (evenFooter != null)
		{
			SetSize((short)(GetSize() + (3 + evenFooter.Length * 2)));
		}
		if (firstHeader != null)
		{
			SetSize((short)(GetSize() + (3 + firstHeader.Length * 2)));
		}
		if (firstFooter != null)
		{
			SetSize((short)(GetSize() + (3 + firstFooter.Length * 2)));
		}
		Data = new byte[GetSize()];
		Data[0] = 156;
		Data[1] = 8;
		if (guid != null)
		{
			// With no guid, those 16 bytes stay zero from the new array.
			Array.Copy(guid, 0, Data, 12, 16);
		}
		int offset = 28;
		Data[offset] = pageSetup.cgeu();
		offset += 2;
		if (evenHeader != null)
		{
			Array.Copy(BitConverter.GetBytes((ushort)evenHeader.Length), 0, Data, offset, 2);
		}
		offset += 2;
		if (evenFooter != null)
		{
			Array.Copy(BitConverter.GetBytes((ushort)evenFooter.Length), 0, Data, offset, 2);
		}
		offset += 2;
		if (firstHeader != null)
		{
			Array.Copy(BitConverter.GetBytes((ushort)firstHeader.Length), 0, Data, offset, 2);
		}
		offset += 2;
		if (firstFooter != null)
		{
			Array.Copy(BitConverter.GetBytes((ushort)firstFooter.Length), 0, Data, offset, 2);
		}
		offset += 2;
		if (evenHeader != null)
		{
			WriteUnicodeString(ref offset, evenHeader);
		}
		if (evenFooter != null)
		{
			WriteUnicodeString(ref offset, evenFooter);
		}
		if (firstHeader != null)
		{
			WriteUnicodeString(ref offset, firstHeader);
		}
		if (firstFooter != null)
		{
			WriteUnicodeString(ref offset, firstFooter);
		}
	}

	[BoolFlag(true)]
	internal void WriteUnicodeString(ref int offset, string text)
	{
		Array.Copy(BitConverter.GetBytes((ushort)text.Length), 0, Data, offset, 2);
		offset += 2;
		Data[offset++] = 1;
		Array.Copy(Encoding.Unicode.GetBytes(text), 0, Data, offset, text.Length * 2);
		offset += text.Length * 2;
	}

	internal string ConcatSections(string[] sections)
	{
		if (sections == null)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < sections.Length; i++)
		{
			if (sections[i] != null)
			{
				stringBuilder.Append(sections[i]);
			}
		}
		if (stringBuilder.Length == 0)
		{
			return null;
		}
		return stringBuilder.ToString();
	}
}
