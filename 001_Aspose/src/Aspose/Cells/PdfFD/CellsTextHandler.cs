/*
 * Supplies text hooks for cell rendering: shaping of right-to-left Arabic text, and choice of a
 * substitute font that can show a given string. GetSubstituteFontName first tries
 * per-configuration substitutes and aliases. When global fonts are allowed, it then tries the EUDC
 * font, global substitutes, aliases and, optionally, the system's own family lookup. After that
 * come the two default names given to the constructor, then the global default font and the
 * largest-size font. Apart from the system lookup, a candidate is returned only if the font cache
 * says it can show the text, and null means no candidate qualified.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.PdfFD
{
    #region "CellsTextHandler"
    internal class CellsTextHandler : TextHandler
    {
        private static readonly string gEUDCName = "EUDC";
        /// <summary>
        /// Case-insensitive, so any casing of the regional Arial names maps to "Arial".
        /// </summary>
        private static readonly Hashtable gFontAliases = PalCollectionUtil.CreateCaseInsensitiveHashtable();

        static CellsTextHandler()
        {
            gFontAliases["Arial Baltic"] = "Arial";
            gFontAliases["Arial CE"] = "Arial";
            gFontAliases["Arial Cyr"] = "Arial";
            gFontAliases["Arial Greek"] = "Arial";
            gFontAliases["Arial Tur"] = "Arial";

        }

        public CellsTextHandler() : this(null, null)
        {

        }

        /// <summary>
        /// Fallback font names tried after the configured and global substitutes; a null name is
        /// skipped.
        /// </summary>
        private String _defaultName1 = null, _defaultName2 = null;

        public CellsTextHandler(String defaultName1, String defaultName2)
        {
            _defaultName1 = defaultName1;
            _defaultName2 = defaultName2;

        }

        /// <summary>
        /// Text that ArabicLigaturizer does not report as right-to-left is returned unchanged.
        /// Otherwise the text is wrapped in a single run with no font, shaped by BidiLine, and
        /// rebuilt by joining the resulting runs in reverse order.
        /// </summary>
        public override string HandleArabicText(string text)
        {
            bool isRTL = ArabicLigaturizer.IsRTL(text);
            if (!isRTL)
            {
                return text;
            }

            try
            {
                ArrayList textList = new ArrayList();
                DataFormatRun dataFormatRun = new DataFormatRun();
                dataFormatRun.Text = text;
                dataFormatRun.Font = null;
                textList.Add(dataFormatRun);
                BidiLine bidiLine = new BidiLine();
                bidiLine.HandleArabic(textList, isRTL, isRTL);
                text = "";
                textList.Reverse();
                foreach (DataFormatRun format in textList)
                {
                    text += format.Text;
                }

                return text;
            }
            catch
            {
                return text;
            }
        }

        public override string GetSubstituteFontName(string familyName, System.Drawing.FontStyle style, bool isCheckBold, string text)
        {

            var config = FontConfigsHelper.GetIndividualFontConfigs();
            // Global fallbacks apply when there is no per-document configuration or when that
            // configuration allows them.
            var useGlobalFont = config == null || config.UseGlobalFont;
            if (config != null)
            {
                // The family is looked up as given first, then under its English family name.
                var fonts = config.GetFontSubstitutes(familyName);
                if (fonts == null)
                {
                    fonts = config.GetFontSubstitutes(FontConfigsHelper.GetFontCache().GetEnglishFamilyName(familyName));
                }

                if (null != fonts)
                {
                    foreach (string font in fonts)
                    {
                        if (FontConfigsHelper.GetFontCache().IsFontCanShowText(font, style, text, isCheckBold))
                        {
                            return font;
                        }
                    }
                }

                // The alias table is checked by English family name, so a localized name for a
                // regional Arial variant still maps to Arial.
                string substitute = (string)gFontAliases[FontConfigsHelper.GetFontCache().GetEnglishFamilyName(familyName)];
                if (substitute != null)
                {
                    if (FontConfigsHelper.GetFontCache().IsFontCanShowText(substitute, style, text, isCheckBold))
                    {
                        return substitute;
                    }
                }
            }

            if (useGlobalFont)
            {
                // The EUDC font is checked without the bold test, whatever isCheckBold says.
                if (FontConfigsHelper.GetFontCache().IsFontCanShowText(gEUDCName, style, text, false))
                {
                    return gEUDCName;
                }

                String[] flist = FontConfigs.GetFontSubstitutes(familyName);
                if (flist == null)
                {
                    flist = FontConfigs.GetFontSubstitutes(FontConfigsHelper.GetFontCache().GetEnglishFamilyName(familyName));
                }
                if (null != flist)
                {
                    foreach (string item in flist)
                    {
                        if (FontConfigsHelper.GetFontCache().IsFontCanShowText(item, style, text, isCheckBold))
                        {
                            return item;
                        }
                    }
                }

                string substitute = (string)gFontAliases[FontConfigsHelper.GetFontCache().GetEnglishFamilyName(familyName)];
                if (substitute != null)
                {
                    if (FontConfigsHelper.GetFontCache().IsFontCanShowText(substitute, style, text, isCheckBold))
                    {
                        return substitute;
                    }
                }

                if (FontConfigs.PreferSystemFontSubstitutes)
                {
                    try
                    {
                        // Returns the system family's name without the font-cache check; an
                        // unknown family makes the FontFamily constructor throw, which is
                        // swallowed so the search goes on.
                        using (FontFamily oFamily = new FontFamily(familyName))
                        {
                            return oFamily.Name;
                        }
                    }
                    catch { }
                }

            }

            if (_defaultName1 != null)
            {
                if (FontConfigsHelper.GetFontCache().IsFontCanShowText(_defaultName1, style, text, isCheckBold))
                {
                    return _defaultName1;
                }
            }

            if (_defaultName2 != null)
            {
                if (FontConfigsHelper.GetFontCache().IsFontCanShowText(_defaultName2, style, text, isCheckBold))
                {
                    return _defaultName2;
                }
            }

            if (useGlobalFont)
            {
                string defaultName = FontConfigs.DefaultFontName;
                if (defaultName != null)
                {
                    if (FontConfigsHelper.GetFontCache().IsFontCanShowText(defaultName, style, text, isCheckBold))
                    {
                        return defaultName;
                    }
                }

                // The largest-size font is the last candidate, and its bold variant is tried only
                // when bold support is being checked.
                if (FontConfigsHelper.GetFontCache().IsFontCanShowText(MaxSizeFont.Instance.Name, style, text, isCheckBold))
                {
                    return MaxSizeFont.Instance.Name;
                }

                if (isCheckBold)
                {
                    if (FontConfigsHelper.GetFontCache().IsFontCanShowText(MaxSizeFont.Instance.BoldName, style, text, true))
                    {
                        return MaxSizeFont.Instance.BoldName;
                    }
                }

            }

            return null;
        }
    }
    #endregion
}
