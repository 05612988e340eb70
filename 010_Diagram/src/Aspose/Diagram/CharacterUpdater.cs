/*
 * Fills a Char's formatting values from a fixed-layout binary record, then resolves each value's
 * formula against a Char inherited from the master shape or a style chain. The constructor hands
 * the record bytes to the FormulaRecordReader base together with 88. The read override takes every
 * field from fixed offsets and skips later fields when the record is too short. OnEndRead pairs
 * each property with a cell index and a flag bit. The font, color and language readers take a
 * different path for one specific document version string.
 */
using System;

namespace Aspose.Diagram
{
	internal sealed class CharacterUpdater : FormulaRecordReader
	{
		private Aspose.Diagram.Char character;
		private BlockSegment block;
		private byte[] data;
		private Aspose.Diagram.Diagram diagram;

		public CharacterUpdater(DocumentContext2 context, Aspose.Diagram.Char character, BlockSegment block, Aspose.Diagram.Diagram diagram) : base(context, block.GetData(), character.acxj(), 88)
		{
			this.diagram = diagram;
			this.character = character;
			this.block = block;
			this.data = block.GetData();
		}

		protected override void OnEndRead()
		{
			// The two flag words sit at offsets 80 and 84, so records shorter than 88 bytes skip
			// formula resolution entirely.
			if (this.data.Length < 88)
			{
				return;
			}
			int mainFlags = BinaryConverter.ReadInt32(this.data, 80);
			int extendedFlags = BinaryConverter.ReadInt32(this.data, 84);
			// When no inherited Char is found, null is passed as every inherited formula.
			Aspose.Diagram.Char inherited = this.GetInheritedChar();
			// In the main flag word each mask is 1 shifted left by the cell index, so index 4 uses
			// 16. In the extended word the shift is the index minus 32, so index 51 uses 1 << 19 =
			// 524288.
			this.ResolveUnitFormula(this.character.Font.Ufe, (inherited == null) ? null : inherited.Font.Ufe, 0, mainFlags, 1);
			this.ResolveUnitFormula(this.character.Color.Ufe, (inherited == null) ? null : inherited.Color.Ufe, 1, mainFlags, 2);
			this.ResolveUnitFormula(this.character.Style.Ufe, (inherited == null) ? null : inherited.Style.Ufe, 2, mainFlags, 4);
			this.ResolveUnitFormula(this.character.Case.Ufe, (inherited == null) ? null : inherited.Case.Ufe, 3, mainFlags, 8);
			this.ResolveUnitFormula(this.character.Pos.Ufe, (inherited == null) ? null : inherited.Pos.Ufe, 4, mainFlags, 16);
			this.ResolveUnitFormula(this.character.FontScale.Ufe, (inherited == null) ? null : inherited.FontScale.Ufe, 5, mainFlags, 32);
			this.ResolveUnitFormula(this.character.Locale.Ufe, (inherited == null) ? null : inherited.Locale.Ufe, 6, mainFlags, 64);
			this.ResolveUnitFormula(this.character.Size.Ufe, (inherited == null) ? null : inherited.Size.Ufe, 7, mainFlags, 128);
			this.ResolveUnitFormula(this.character.DblUnderline.Ufe, (inherited == null) ? null : inherited.DblUnderline.Ufe, 8, mainFlags, 256);
			this.ResolveUnitFormula(this.character.Overline.Ufe, (inherited == null) ? null : inherited.Overline.Ufe, 9, mainFlags, 512);
			this.ResolveUnitFormula(this.character.Strikethru.Ufe, (inherited == null) ? null : inherited.Strikethru.Ufe, 10, mainFlags, 1024);
			this.ResolveUnitFormula(this.character.Highlight.Ufe, (inherited == null) ? null : inherited.Highlight.Ufe, 11, mainFlags, 2048);
			this.ResolveUnitFormula(this.character.DoubleStrikethrough.Ufe, (inherited == null) ? null : inherited.DoubleStrikethrough.Ufe, 13, mainFlags, 8192);
			this.ResolveUnitFormula(this.character.RTLText.Ufe, (inherited == null) ? null : inherited.RTLText.Ufe, 14, mainFlags, 16384);
			this.ResolveUnitFormula(this.character.UseVertical.Ufe, (inherited == null) ? null : inherited.UseVertical.Ufe, 15, mainFlags, 32768);
			this.ResolveUnitFormula(this.character.Letterspace.Ufe, (inherited == null) ? null : inherited.Letterspace.Ufe, 16, mainFlags, 65536);
			this.ResolveUnitFormula(this.character.ColorTrans.Ufe, (inherited == null) ? null : inherited.ColorTrans.Ufe, 17, mainFlags, 131072);
			this.ResolveUnitFormula(this.character.AsianFont.Ufe, (inherited == null) ? null : inherited.AsianFont.Ufe, 51, extendedFlags, 524288);
			this.ResolveUnitFormula(this.character.ComplexScriptFont.Ufe, (inherited == null) ? null : inherited.ComplexScriptFont.Ufe, 52, extendedFlags, 1048576);
			this.ResolveUnitFormula(this.character.LocalizeFont.Ufe, (inherited == null) ? null : inherited.LocalizeFont.Ufe, 53, extendedFlags, 2097152);
			this.ResolveUnitFormula(this.character.ComplexScriptSize.Ufe, (inherited == null) ? null : inherited.ComplexScriptSize.Ufe, 54, extendedFlags, 4194304);
			this.ResolveUnitFormula(this.character.LangID.Ufe, (inherited == null) ? null : inherited.LangID.Ufe, 57, extendedFlags, 33554432);
		}

		/// <summary>
		/// Reads every field at its fixed offset and finally applies the index from offset 0. The
		/// Asian, complex-script and localize fields need more than 38 bytes, and the language id
		/// needs more than 70.
		/// </summary>
		protected override void __n7fb7938691605ba2e77dbec2()
		{
			this.ReadFont();
			this.ReadColor();
			this.ReadStyle();
			this.ReadCase();
			this.ReadPos();
			this.ReadFontScale();
			this.ReadSize();
			this.ReadDblUnderline();
			this.ReadOverline();
			this.ReadStrikethru();
			this.ReadHighlight();
			this.ReadDoubleStrikethrough();
			this.ReadRtlText();
			this.ReadUseVertical();
			this.ReadLetterspace();
			this.ReadColorTrans();
			if (this.data.Length > 38)
			{
				this.ReadAsianFont();
				this.ReadComplexScriptFont();
				this.ReadLocalizeFont();
				this.ReadComplexScriptSize();
			}
			if (this.data.Length > 70)
			{
				this.ReadLangId();
			}
			this.ApplyIndex();
		}

		/// <summary>
		/// Looks for the Char with the same IX, first in the master shape's Chars and then along
		/// the master's text style chain. With no master Chars it searches the style chain from
		/// waf(), or else from wad(). Returns null when nothing matches.
		/// </summary>
		private Aspose.Diagram.Char GetInheritedChar()
		{
			Aspose.Diagram.Char result = null;
			if (this.GetMasterShape() != null && this.GetMasterShape().Chars != null)
			{
				result = this.GetMasterShape().Chars.GetChar(this.character.IX);
				if (result == null)
				{
					result = this.FindCharInStyle(this.GetMasterShape().TextStyle);
				}
			}
			else if (this.GetShapeState().waf() != null)
			{
				result = this.FindCharInStyle(this.GetShapeState().waf().TextStyle);
			}
			else if (this.GetShapeState().wad() != null)
			{
				result = this.FindCharInStyle(this.GetShapeState().wad().TextStyle);
			}
			return result;
		}

		/// <summary>
		/// Walks up through each style's TextStyle until a style has a Char with this IX; returns
		/// null once the chain ends.
		/// </summary>
		private Aspose.Diagram.Char FindCharInStyle(Aspose.Diagram.StyleSheet style)
		{
			Aspose.Diagram.Char found = null;
			while (style != null)
			{
				found = style.Chars.GetChar(this.character.IX);
				if (found != null)
				{
					break;
				}
				style = style.TextStyle;
			}
			return found;
		}

		private void ReadFont()
		{
			this.ReadSizedValue(this.character.Font, 4);
			// For the one version string, a font value above the diagram's font count is read
			// again at offset 4 as a raw value.
			if (this.diagram.Version == StringTable.GetString2(-231422036) && (int)this.character.Font.Value > this.diagram.Fonts.Count)
			{
				this.ReadRawValue(this.character.Font, 4);
			}
		}

		private void ReadColor()
		{
			if (this.diagram.Version == StringTable.GetString2(-231422036))
			{
				// For that version the byte at offset 6 indexes the diagram's color table; an
				// index at or past the table size leaves the color unchanged.
				int colorIndex = this.GetData()[6];
				if (colorIndex < this.diagram.Colors.Count)
				{
					this.character.Color.Value = DiagramValueConverter.FormatHtmlColor(this.diagram.Colors[colorIndex].Color);
				}
			}
			else
			{
				this.ReadValue(this.character.Color, 7);
			}
		}

		private void ReadStyle()
		{
			this.character.Style.Value = (Aspose.Diagram.StyleValue)this.data[11];
		}

		private void ReadCase()
		{
			this.character.Case.Value = (Aspose.Diagram.CaseValue)this.data[12];
		}

		private void ReadPos()
		{
			this.character.Pos.Value = (Aspose.Diagram.PosValue)this.data[13];
		}

		private void ReadFontScale()
		{
			// Divided by 10000, so 10000 gives 1.0 and 7500 gives 0.75.
			this.character.FontScale.Value = BinaryConverter.ReadUInt16(this.data, 14) / 10000.0;
		}

		private void ReadSize()
		{
			// Size.Ufe is read from offset 17 and the value from 18; ComplexScriptSize uses the
			// same pair layout at 42 and 43.
			this.ReadValue(this.character.Size.Ufe, 17);
			this.ReadValue(this.character.Size, 18);
		}

		private void ReadDblUnderline()
		{
			// Byte 26 holds one bit per boolean, and bits 1, 2, 4, 8, 32, 64 and 128 feed the
			// seven readers below in order. A clear bit gives BOOL 1 and a set bit gives 2, so
			// 0x05 sets DblUnderline and Strikethru.
			int flags = (int)this.data[26];
			this.character.DblUnderline.Value = (Aspose.Diagram.BOOL)(((flags & 1) == 0) ? 1 : 2);
		}

		private void ReadOverline()
		{
			int flags = (int)this.data[26];
			this.character.Overline.Value = (Aspose.Diagram.BOOL)(((flags & 2) == 0) ? 1 : 2);
		}

		private void ReadStrikethru()
		{
			int flags = (int)this.data[26];
			this.character.Strikethru.Value = (Aspose.Diagram.BOOL)(((flags & 4) == 0) ? 1 : 2);
		}

		private void ReadHighlight()
		{
			int flags = (int)this.data[26];
			this.character.Highlight.Value = (Aspose.Diagram.BOOL)(((flags & 8) == 0) ? 1 : 2);
		}

		private void ReadDoubleStrikethrough()
		{
			int flags = (int)this.data[26];
			this.character.DoubleStrikethrough.Value = (Aspose.Diagram.BOOL)(((flags & 32) == 0) ? 1 : 2);
		}

		private void ReadRtlText()
		{
			int flags = (int)this.data[26];
			this.character.RTLText.Value = (Aspose.Diagram.BOOL)(((flags & 64) == 0) ? 1 : 2);
		}

		private void ReadUseVertical()
		{
			int flags = (int)this.data[26];
			this.character.UseVertical.Value = (Aspose.Diagram.BOOL)(((flags & 128) == 0) ? 1 : 2);
		}

		private void ReadLetterspace()
		{
			// A signed 16-bit count divided by 1440, so 720 gives 0.5 and -1440 gives -1.0.
			this.character.Letterspace.Value = BinaryConverter.ReadInt16(this.data, 27) / 1440.0;
		}

		private void ReadColorTrans()
		{
			this.character.ColorTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(this.data[10]);
		}

		private void ReadAsianFont()
		{
			this.ReadSizedValue(this.character.AsianFont, 37);
		}

		private void ReadComplexScriptFont()
		{
			this.ReadSizedValue(this.character.ComplexScriptFont, 39);
		}

		private void ReadLocalizeFont()
		{
			this.character.LocalizeFont.Value = (Aspose.Diagram.LocalizeFontValue)this.data[41];
		}

		private void ReadComplexScriptSize()
		{
			// Needs at least 51 bytes, beyond the 38 that gate the other script fields.
			if (this.GetData().Length < 51)
			{
				return;
			}
			this.ReadValue(this.character.ComplexScriptSize.Ufe, 42);
			this.ReadValue(this.character.ComplexScriptSize, 43);
		}

		private void ReadLangId()
		{
			if (this.diagram.Version == StringTable.GetString2(-231422036))
			{
				// For the one version string the language id sits three bytes before the record
				// end, so an 80-byte record is read at 77; otherwise it is read at 69.
				this.ReadSizedValue(this.character.LangID, this.GetData().Length - 3);
			}
			else
			{
				this.ReadSizedValue(this.character.LangID, 69);
			}
		}

		private void ApplyIndex()
		{
			// The int32 at offset 0 is passed to acxj on the Char.
			this.character.acxj(BinaryConverter.ReadInt32(this.data, 0));
		}
	}
}
