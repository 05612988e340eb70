/*
 * Decodes a binary character-format record into a Char. The field-reading override reads fixed
 * byte offsets into the Char's properties, and OnEndRead then pairs each property's Ufe with the
 * matching Ufe of an inherited Char found on the master shape or on a text-style chain. How much
 * is read depends on the record length: the font always, the remaining base fields past 9 bytes,
 * the Asian and complex-script group past 38, the language and IX past 70, and the Ufe pass only
 * at 88 bytes or more.
 */
using Aspose.Diagram;

internal sealed class CharFormatRecord : FormulaRecordReader
{
	private Char character;

	private BlockSegment block;

	private byte[] data;

	private Diagram diagram;

	/// <summary>
	/// The base receives the segment's bytes, the Char's acxj() value and 88; the same bytes are
	/// also kept in data for the direct offset reads in this class.
	/// </summary>
	public CharFormatRecord(DocumentContext2 context, Char charValue, BlockSegment segment, Diagram document) : base(context, segment.GetData(), charValue.acxj(), 88)
	{
		character = charValue;
		block = segment;
		data = segment.GetData();
		diagram = document;
	}

	protected override void OnEndRead()
	{
		if (data.Length < 88)
		{
			return;
		}
		// Two 32-bit words at offsets 80 and 84; the first is passed with the properties indexed
		// 0–17, the second with those indexed 51–57.
		var length = BinaryConverter.ReadInt32(data, 80);
		var length2 = BinaryConverter.ReadInt32(data, 84);
		// Null when no inherited Char matches, in which case every call below gets null as its
		// second argument.
		var chars = getDocumentChar();
		// In the first group each mask is 1 << index (index 4 gives 0x10); in the second group it
		// is 1 << (index - 32), so index 51 gives 0x80000.
		ResolveUnitFormula(character.Font.Ufe, chars == null ? null : chars.Font.Ufe, 0, length, 0x1);
		ResolveUnitFormula(character.Color.Ufe, chars == null ? null : chars.Color.Ufe, 1, length, 0x2);
		ResolveUnitFormula(character.Style.Ufe, chars == null ? null : chars.Style.Ufe, 2, length, 0x4);
		ResolveUnitFormula(character.Case.Ufe, chars == null ? null : chars.Case.Ufe, 3, length, 0x8);
		ResolveUnitFormula(character.Pos.Ufe, chars == null ? null : chars.Pos.Ufe, 4, length, 0x10);
		ResolveUnitFormula(character.FontScale.Ufe, chars == null ? null : chars.FontScale.Ufe, 5, length, 0x20);
		ResolveUnitFormula(character.Locale.Ufe, chars == null ? null : chars.Locale.Ufe, 6, length, 0x40);
		ResolveUnitFormula(character.Size.Ufe, chars == null ? null : chars.Size.Ufe, 7, length, 0x80);
		ResolveUnitFormula(character.DblUnderline.Ufe, chars == null ? null : chars.DblUnderline.Ufe, 8, length, 0x100);
		ResolveUnitFormula(character.Overline.Ufe, chars == null ? null : chars.Overline.Ufe, 9, length, 0x200);
		ResolveUnitFormula(character.Strikethru.Ufe, chars == null ? null : chars.Strikethru.Ufe, 10, length, 0x400);
		ResolveUnitFormula(character.Highlight.Ufe, chars == null ? null : chars.Highlight.Ufe, 11, length, 0x800);
		ResolveUnitFormula(character.DoubleStrikethrough.Ufe, chars == null ? null : chars.DoubleStrikethrough.Ufe, 13, length, 0x2000);
		ResolveUnitFormula(character.RTLText.Ufe, chars == null ? null : chars.RTLText.Ufe, 14, length, 0x4000);
		ResolveUnitFormula(character.UseVertical.Ufe, chars == null ? null : chars.UseVertical.Ufe, 15, length, 0x8000);
		ResolveUnitFormula(character.Letterspace.Ufe, chars == null ? null : chars.Letterspace.Ufe, 16, length, 0x10000);
		ResolveUnitFormula(character.ColorTrans.Ufe, chars == null ? null : chars.ColorTrans.Ufe, 17, length, 0x20000);
		ResolveUnitFormula(character.AsianFont.Ufe, chars == null ? null : chars.AsianFont.Ufe, 51, length2, 0x80000);
		ResolveUnitFormula(character.ComplexScriptFont.Ufe, chars == null ? null : chars.ComplexScriptFont.Ufe, 52, length2, 0x100000);
		ResolveUnitFormula(character.LocalizeFont.Ufe, chars == null ? null : chars.LocalizeFont.Ufe, 53, length2, 0x200000);
		ResolveUnitFormula(character.ComplexScriptSize.Ufe, chars == null ? null : chars.ComplexScriptSize.Ufe, 54, length2, 0x400000);
		ResolveUnitFormula(character.LangID.Ufe, chars == null ? null : chars.LangID.Ufe, 57, length2, 0x2000000);
	}

	protected override void __n7fb7938691605ba2e77dbec2()
	{
		// The font is read from offset 4 before the length check, so even very short records set
		// it.
		processFontRow();

		// Style is read from offset 9, so records of 9 bytes or fewer stop after the font.
		if (data.Length <= 9)
		{
			return;
		}

		processColorRow();
		processStyleRow();
		processCaseRow();
		processPosRow();
		processFontScaleRow();
		processSizeRows();
		processDblUnderlineRow();
		processOverlineRow();
		processStrikethruRow();
		processHighlightRow();
		processDoubleStrikethroughRow();
		processRTLTextRow();
		processUseVerticalRow();
		processLetterspaceRow();
		processColorTransRow();
		// The Asian and complex-script fields start at offset 37.
		if (data.Length > 38)
		{
			processAsianFontRow();
			processComplexScriptFontRow();
			processLocalizeFontRow();
			processComplexScriptSizeRows();
		}

		// The LangID field starts at offset 69; IX is read last and replaces the Char's acxj value
		// with the int at offset 0.
		if (data.Length > 70)
		{
			processLangIDRow();
			processIXRow();
		}
	}

	private Char getDocumentChar()
	{
		Char result = null;
		// A master shape with Chars takes precedence: first its own row with the same IX, then its
		// TextStyle chain. If there is no master shape, or it has no Chars, the text styles of
		// waf() and then wad() are tried.
		if (GetMasterShape() != null && GetMasterShape().Chars != null)
		{
			result = GetMasterShape().Chars.GetChar(character.IX);
			if (result == null)
			{
				result = getDocumentChar(GetMasterShape().TextStyle);
			}
		}
		else if (GetShapeState().waf() != null)
		{
			result = getDocumentChar(GetShapeState().waf().TextStyle);
		}
		else if (GetShapeState().wad() != null)
		{
			result = getDocumentChar(GetShapeState().wad().TextStyle);
		}
		return result;
	}

	private Char getDocumentChar(StyleSheet styleSheet)
	{
		Char result = null;
		// Walks up the TextStyle parents until a Char with the same IX is found, and returns null
		// when the chain ends without a match.
		while (styleSheet != null)
		{
			result = styleSheet.Chars.GetChar(character.IX);
			if (result != null)
			{
				break;
			}
			styleSheet = styleSheet.TextStyle;
		}
		return result;
	}

	private void processFontRow()
	{
		ReadSizedValue(character.Font, 4);
		// When the font index is 0 and the diagram has no fonts yet, a font named Microsoft Sans
		// Serif is added and its ID is set from the value Add returns; the Char's FontName gets
		// the same name.
		if (0 == character.Font.Value && diagram.Fonts.Count == 0)
		{
			character.FontName.Value = "Microsoft Sans Serif";
			var font = new Font(diagram.Fonts.adth());
			font.Name = "Microsoft Sans Serif";
			font.ID = diagram.Fonts.Add(font);
		}
	}

	private void processColorRow()
	{
		ReadValue(character.Color, 6);
	}

	private void processStyleRow()
	{
		character.Style.Value = (StyleValue) data[9];
	}

	private void processCaseRow()
	{
		character.Case.Value = (CaseValue) data[10];
	}

	private void processPosRow()
	{
		character.Pos.Value = (PosValue) data[11];
	}

	private void processFontScaleRow()
	{
		// Stored as an unsigned 16-bit value in ten-thousandths: 10000 reads as 1.0 and 5000 as
		// 0.5.
		character.FontScale.Value = BinaryConverter.ReadUInt16(data, 12) / 10000.0;
	}

	private void processSizeRows()
	{
		ReadValue(character.Size.Ufe, 15);
		ReadValue(character.Size, 16);
	}

	private void processDblUnderlineRow()
	{
		var num = (int) data[26];
		// A clear bit yields True and a set bit False. With byte 26 = 0x05, DblUnderline (bit 0x1)
		// and Strikethru (0x4) become False while Overline (0x2) becomes True; the other flag
		// readers follow the same rule on their own bit.
		character.DblUnderline.Value = (((num & 1) == 0) ? BOOL.True : BOOL.False);
	}

	private void processOverlineRow()
	{
		var num = (int) data[26];
		character.Overline.Value = (((num & 2) == 0) ? BOOL.True : BOOL.False);
	}

	private void processStrikethruRow()
	{
		var num = (int) data[26];
		character.Strikethru.Value = (((num & 4) == 0) ? BOOL.True : BOOL.False);
	}

	private void processHighlightRow()
	{
		var num = (int) data[26];
		character.Highlight.Value = (((num & 8) == 0) ? BOOL.True : BOOL.False);
	}

	private void processDoubleStrikethroughRow()
	{
		var num = (int) data[26];
		character.DoubleStrikethrough.Value = (((num & 32) == 0) ? BOOL.True : BOOL.False);
	}

	private void processRTLTextRow()
	{
		var num = (int) data[26];
		character.RTLText.Value = (((num & 64) == 0) ? BOOL.True : BOOL.False);
	}

	private void processUseVerticalRow()
	{
		var num = (int) data[26];
		character.UseVertical.Value = (((num & 128) == 0) ? BOOL.True : BOOL.False);
	}

	private void processLetterspaceRow()
	{
		// A signed 16-bit value divided by 1440: 1440 reads as 1.0 and -720 as -0.5.
		character.Letterspace.Value = BinaryConverter.ReadInt16(data, 27) / 1440.0;
	}

	private void processColorTransRow()
	{
		character.ColorTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[10]);
	}

	private void processAsianFontRow()
	{
		ReadSizedValue(character.AsianFont, 37);
	}

	private void processComplexScriptFontRow()
	{
		ReadSizedValue(character.ComplexScriptFont, 39);
	}

	private void processLocalizeFontRow()
	{
		character.LocalizeFont.Value = (LocalizeFontValue) data[41];
	}

	private void processComplexScriptSizeRows()
	{
		// A second gate: these fields are read only when the record has at least 51 bytes, which
		// is stricter than the length > 38 check that leads here.
		if (GetData().Length >= 51)
		{
			ReadValue(character.ComplexScriptSize.Ufe, 42);
			ReadValue(character.ComplexScriptSize, 43);
		}
	}

	private void processLangIDRow()
	{
		ReadSizedValue(character.LangID, 69);
	}

	private void processIXRow()
	{
		character.acxj(BinaryConverter.ReadInt32(data, 0));
	}
}
