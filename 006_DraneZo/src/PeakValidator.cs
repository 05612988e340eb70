/*
 * Checks a CFF font's widths against the glyph widths in its data block, and reports each mismatch
 * under "ValidateLineSpacingFixed". For each char map entry, it fills in a missing glyph name from
 * the font encoding and skips the notdef glyph. It checks codes inside the widths array against
 * that array and codes outside it against the descriptor's missing width. When the fix-errors
 * option is on, it also rewrites the offending value.
 */
using System;

internal sealed class PeakValidator : CommandBase3
{
	public override void Validate()
	{
		CffFont font = ApplicationContext.Input.GetFont() as CffFont;
		DataBlock dataBlock = ApplicationContext.Input.GetDataBlock() as DataBlock;
		// Without both a CFF font and a data block there is nothing to compare, so the check does
		// nothing.
		if (font == null || dataBlock == null)
		{
			return;
		}
		foreach (CharMapEntry item in ApplicationContext.Input.GetCharMapEntries())
		{
			int code = (int)item.GetCode();
			if (item.GetGlyph() == null)
			{
				item.SetGlyph(font.GetEncoding().GetGlyphName(code));
			}
			GlyphName glyphName = item.GetGlyph() as GlyphName;
			if (ConformanceHelper.IsNotdefGlyph(glyphName))
			{
				continue;
			}
			// The widths array starts at the font's first char, so with first char 32, code 65
			// maps to index 33.
			int index = code - font.GetFirstChar();
			int glyphIndex = dataBlock.GetGlyphIndex(glyphName.GetName());
			// A glyph index of 0 or less yields -1, which the checks below treat as no known
			// width.
			double glyphWidth = ((glyphIndex <= 0) ? (-1.0) : FontMath.GetGlyphWidth(dataBlock, (uint)glyphIndex));
			if (index >= 0 && index < font.GetWidths().Count)
			{
				INumericValue widthValue = font.GetWidths()[index].GetValue();
				double width = widthValue.GetPrecision();
				// An unknown width (close to -1 within 0.1) is not reported for codes inside the
				// widths array.
				if (!PdfUtilities.AreDoublesClose(glyphWidth, -1.0, 0.1) && !FontMath.AreWidthsEqual(width, glyphWidth))
				{
					ApplicationContext.Logger.Report("ValidateLineSpacingFixed", LogCategory, font.GetFontName(), ApplicationContext.Source, string.Format("Paragraph {0}: 'line-spacing-fixed' is incorrect", font.GetDisplayName()), true);
					if (ApplicationContext.Options.GetFixErrors())
					{
						widthValue.SetDouble(glyphWidth);
					}
				}
			}
			else
			{
				if (font.GetDescriptor().GetMissingWidth() == null)
				{
					// With no missing width in the descriptor, the report is always made, but it
					// counts as an error only when the glyph width is known.
					bool isError = !PdfUtilities.AreDoublesClose(glyphWidth, -1.0, 0.1);
					ApplicationContext.Logger.Report("ValidateLineSpacingFixed", LogCategory, font.GetFontName(), ApplicationContext.Source, string.Format("Paragraph {0}: 'line-spacing-fixed' is incorrect", font.GetDisplayName()), isError);
					if (ApplicationContext.Options.GetFixErrors() && isError)
					{
						font.GetDescriptor().GetDictionary().Set("line-spacing-fixed", PdfObjectFactory.CreateNumber(glyphWidth));
					}
				}
				// When a missing width exists and differs from a known glyph width, the repair
				// goes through ConformanceHelper.RepairWidths rather than a single value update.
				if (!PdfUtilities.AreDoublesClose(glyphWidth, -1.0, 0.1) && font.GetDescriptor().GetMissingWidth() != null && !FontMath.AreWidthsEqual(font.GetDescriptor().GetMissingWidth().GetDouble(), glyphWidth))
				{
					ApplicationContext.Logger.Report("ValidateLineSpacingFixed", LogCategory, font.GetFontName(), ApplicationContext.Source, string.Format("Paragraph {0}: 'line-spacing-fixed' is incorrect", font.GetDisplayName()), true);
					if (ApplicationContext.Options.GetFixErrors())
					{
						ConformanceHelper.RepairWidths(font, ApplicationContext);
					}
				}
			}
		}
	}
}
