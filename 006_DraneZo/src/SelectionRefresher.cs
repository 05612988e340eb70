/*
 * Checks the glyph widths of the editor's selected character-map entries against widths derived
 * from the active item, for the current CFF font. Mismatches are logged, and when fixing is
 * enabled they are corrected. Codes inside the font's width array are compared with that array's
 * entry. Codes outside it are compared with the descriptor's missing width, which is added when it
 * is absent.
 */
using System;

internal sealed class SelectionRefresher : CommandBase3
{
    public override void Execute()
    {
        CffFont font = ApplicationContext.Editor.GetCurrentFont() as CffFont;
        ActiveItem activeItem = ApplicationContext.Editor.GetActiveItem() as ActiveItem;
        if (font != null && activeItem != null)
        {
            int scale;
            try
            {
                // A NullReferenceException from GetScale is treated as scale 0, which ends the
                // method before any entry is checked.
                scale = activeItem.GetScale();
            }
            catch (NullReferenceException)
            {
                scale = 0;
            }
            if (scale == 0)
            {
                return;
            }
            foreach (CharMapEntry entry in ApplicationContext.Editor.GetSelectedEntries())
            {
                int code = (int)entry.GetCode();
                if (entry.GetGlyph() == null)
                {
                    // Entries without a glyph get the name that the font encoding gives their
                    // code, stored on the entry itself.
                    entry.SetGlyph(font.GetEncoding().GetGlyphName(code));
                }
                GlyphName glyphName = entry.GetGlyph() as GlyphName;
                if (!ConformanceHelper.IsNotdef(glyphName))
                {
                    // The index is relative to the font's first character; for example, code 65
                    // with FirstChar 32 gives index 33.
                    int index = code - font.GetFirstChar();
                    // -1 marks "no expected width" when the code lies below FirstChar, and the
                    // AreDoublesClose(…, -1, 0.1) tests below detect it. So a code below FirstChar
                    // only logs the absent-missing-width report with mismatch false and fixes
                    // nothing.
                    double expectedWidth = index >= 0 ? FontMath.ScaleWidth(FontMath.GetGlyphWidth(activeItem, glyphName), activeItem) : -1d;
                    if (index < 0 || index >= font.GetWidths().Count)
                    {
                        if (font.GetDescriptor().GetMissingWidth() == null)
                        {
                            // With no missing width in the descriptor a report is always logged.
                            // Its mismatch flag is true only when there is an expected width, and
                            // only then, with fixing enabled, is a number added to the descriptor
                            // dictionary.
                            bool mismatch = !PdfUtilities.AreDoublesClose(expectedWidth, -1d, 0.1);
                            ApplicationContext.Logger.Report(StringTable5.Lookup(-844762103), LogCategory, font.GetObjectId(), ApplicationContext.Source, string.Format(StringTable5.Lookup(-844114428), font.GetFontName()), mismatch);
                            if (ApplicationContext.Settings.IsFixEnabled() && mismatch)
                            {
                                font.GetDescriptor().GetDictionary().Add(StringTable5.Lookup(-844126371), PdfObjectFactory.CreateNumber(expectedWidth));
                            }
                        }
                        // An expected width that differs from a present missing width is reported
                        // as a mismatch and handed to FixMissingWidth when fixing is on.
                        if (!PdfUtilities.AreDoublesClose(expectedWidth, -1d, 0.1))
                        {
                            var missingWidth = font.GetDescriptor().GetMissingWidth();
                            if (missingWidth != null && !FontMath.AreWidthsEqual(missingWidth.GetDouble(), expectedWidth))
                            {
                                ApplicationContext.Logger.Report(StringTable5.Lookup(-844762103), LogCategory, font.GetObjectId(), ApplicationContext.Source, string.Format(StringTable5.Lookup(-844114428), font.GetFontName()), true);
                                if (ApplicationContext.Settings.IsFixEnabled())
                                {
                                    ConformanceHelper.FixMissingWidth(font, ApplicationContext);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In range, the width object in the font's array is compared and, when
                        // fixing is on, overwritten in place through SetDouble.
                        INumericValue widthValue = font.GetWidths()[index].GetValue();
                        double currentWidth = widthValue.GetPrecision();
                        if (!PdfUtilities.AreDoublesClose(expectedWidth, -1d, 0.1) && !FontMath.AreWidthsEqual(currentWidth, expectedWidth))
                        {
                            ApplicationContext.Logger.Report(StringTable5.Lookup(-844762103), LogCategory, font.GetObjectId(), ApplicationContext.Source, string.Format(StringTable5.Lookup(-844114428), font.GetFontName()), true);
                            if (ApplicationContext.Settings.IsFixEnabled())
                            {
                                widthValue.SetDouble(expectedWidth);
                            }
                        }
                    }
                }
            }
        }
    }
}
