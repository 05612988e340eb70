using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Text
{
    /// <summary>
    /// <b>FontRepository</b> class manages the font files on the local machine. You can find all available fonts from local machine, or add new font in it.
    /// </summary>
    public sealed class FontRepository
    {
        /// <summary>
        /// Substitutions tables for fonts
        /// </summary>
        public static FontSubstitutionCollection Substitutions
        {
            // Both properties return tables of the shared FontManager instance, so changes affect
            // every later lookup through this class.
            get
            {
                return FontManager.GetInstance().GetSubstitutions();
            }
        }

        /// <summary>
        /// Source for obtaining font files
        /// </summary>
        public static FontSourceCollection Sources
        {
            get
            {
                return FontManager.GetInstance().GetSources();
            }
        }

        /// <summary>
        /// Finds the specified font by name. This function returns object of class Font instead of IFontDescriptor.
        /// </summary>
        /// <param name="fontName">Name of the font to find.</param>
        /// <returns>Font instance.</returns>
        /// <exception cref="FontNotFoundException">Font not found.</exception>
        public static Font FindFont(string fontName)
        {
            // A miss throws FontNotFoundException.
            var fontDescriptor = FontManager.GetInstance().FindFont(fontName);
            if (fontDescriptor == null)
                throw new FontNotFoundException(string.Format(StringTable2.GetString2(-1500387146), fontName));
            return new Font(PdfObjectFactory.CreateFontProgram(fontDescriptor), true);
        }

        /// <summary>
        /// Finds font by name.
        /// </summary>
        /// <param name="fontName">Name of font to find.</param>
        /// <param name="ignoreCase">Is font-name case sensitive.</param>
        /// <exception cref="FontNotFoundException">Font not found.</exception>
        /// <returns>Instance of found font.</returns>
        public static Font FindFont(string fontName, bool ignoreCase)
        {
            // ignoreCase is passed through, while the second argument stays false.
            var fontDescriptor = FontManager.GetInstance().FindFont(fontName, false, ignoreCase);
            if (fontDescriptor == null)
                throw new FontNotFoundException(string.Format(StringTable2.GetString2(-1500387146), fontName));
            return new Font(PdfObjectFactory.CreateFontProgram(fontDescriptor), true);
        }

        /// <summary>
        /// Finds a font by name and styles.
        /// </summary>
        /// <param name="fontFamilyName">FontFamily name.</param>
        /// <param name="stl">Font styles.</param>
        /// <exception cref="FontNotFoundException">Font not found.</exception>
        /// <returns>Instance of found font.</returns>
        public static Font FindFont(string fontFamilyName, FontStyles stl)
        {
            return FindFont(fontFamilyName, stl, false);
        }

        /// <summary>
        /// Finds font by name and styles.
        /// </summary>
        /// <param name="fontFamilyName">Font name.</param>
        /// <param name="stl">Font styles.</param>
        /// <param name="ignoreCase">Is font-name case sensitive.</param>
        /// <exception cref="FontNotFoundException">Font not found.</exception>
        /// <returns>Object equivalent to Font class.</returns>
        public static Font FindFont(string fontFamilyName, FontStyles stl, bool ignoreCase)
        {
            FontStyles fontStyles = stl;
            string fontName = fontFamilyName;
            string styleStr = string.Empty;

            HashSet<string> fontNames = new HashSet<string>();
            // Presence is checked on the original family name, but removals build up on fontName.
            // Two different markers both set Italic.
            if (fontFamilyName.IndexOf(StringTable2.GetString2(-1499545465)) != -1)
            {
                fontStyles |= FontStyles.Bold;
                fontName = fontName.Replace(StringTable2.GetString2(-1499545465), string.Empty);
            }

            if (fontFamilyName.IndexOf(StringTable2.GetString2(-1499709242)) != -1)
            {
                fontStyles |= FontStyles.Italic;
                fontName = fontName.Replace(StringTable2.GetString2(-1499709242), string.Empty);
            }

            if (fontFamilyName.IndexOf(StringTable2.GetString2(-1499500352)) != -1)
            {
                fontStyles |= FontStyles.Italic;
                fontName = fontName.Replace(StringTable2.GetString2(-1499500352), string.Empty);
            }

            // Example with family F, bold marker B and italic markers I1 and I2. Bold|Italic tries
            // F+B+I1, F+I1+B, F+B+I2 and F+I2+B. Italic alone gives only F+I1 and F+I2, because
            // the empty style string makes each pair equal and the set keeps one. Bold alone tries
            // F+B, and Regular tries F and F with one more suffix.
            if (fontStyles.HasFlag(FontStyles.Bold))
            {
                styleStr = StringTable2.GetString2(-1499545465);
            }

            if (fontStyles.HasFlag(FontStyles.Italic))
            {
                fontNames.Add(fontName + styleStr + StringTable2.GetString2(-1499709242));
                fontNames.Add(fontName + StringTable2.GetString2(-1499709242) + styleStr);
                fontNames.Add(fontName + styleStr + StringTable2.GetString2(-1499500352));
                fontNames.Add(fontName + StringTable2.GetString2(-1499500352) + styleStr);
            }
            else
            {
                fontNames.Add(fontName + styleStr);

                if (fontStyles == FontStyles.Regular)
                {
                    fontNames.Add(fontName + StringTable2.GetString2(-1499531072));
                }
            }

            // Candidates are tried in the set's enumeration order.
            var fontDescriptor = CheckAlternativeFonts(fontNames, ignoreCase);
                
            if (fontDescriptor == null)
            {
                // This overload throws PdfException rather than FontNotFoundException. The message
                // names the style unless it is Regular.
                if (fontStyles != FontStyles.Regular)
                { 
                    throw new PdfException(string.Format(StringTable2.GetString2(-1500387243), fontFamilyName, fontStyles.ToString()));
                }
                throw new PdfException(string.Format(StringTable2.GetString2(-1500387146), fontFamilyName));
            }
            return new Font(PdfObjectFactory.CreateFontProgram(fontDescriptor), true);
        }

        internal static Font FindFontOrThrow(string fontFamilyName)
        {
            // Looks up by family name, passing true.
            var fontDescriptor = FontManager.GetInstance().FindFontByFamily(fontFamilyName, true);
            if (fontDescriptor == null)
                throw new FontNotFoundException(string.Format(StringTable2.GetString2(-1500387146), fontFamilyName));
            return new Font(PdfObjectFactory.CreateFontProgram(fontDescriptor), true);
        }

        private static FontFileInfo CheckAlternativeFonts(ICollection<string> fontNames, bool ignoreCase)
        {
            FontFileInfo returnValue = null;
            var fontDictionary = new Dictionary<string, FontFileInfo>();
            foreach (var fontName in fontNames)
            {
                string keyFindName;
                returnValue = FontManager.GetInstance()
                    .FindFont(fontName, false, ignoreCase, out keyFindName);
                if (returnValue != null)
                {
                    // A hit with no keyFindName is returned at once. Other hits are kept, and the
                    // first in the dictionary's enumeration order is returned after all candidates
                    // are tried.
                    if(keyFindName == null)
                        return returnValue;
                    // In FindFont the names come from a set, so Add never meets a duplicate key
                    // there.
                    fontDictionary.Add(fontName, returnValue);
                }
            }

            if (fontDictionary.Count > 0)
            {
                foreach (var item in fontDictionary.Keys)
                {
                    return fontDictionary[item];
                }
            }
            return null;
        }

        /// <summary>
        /// Opens a TTF or OTF font from stream.
        /// </summary>
        /// <param name="fontStream">Stream containig the font.</param>
        /// <param name="fontType">Type of font <b>TTF</b> or <b>OTF</b>.</param>
        /// <returns>Instance of font.</returns>
        public static Font OpenFont(Stream fontStream, FontTypes fontType)
        {
            // Any type other than TTF or OTF throws UnsupportedFontTypeException.
            if (fontType == FontTypes.TTF || fontType == FontTypes.OTF)
            {
                Font font;
                byte[] data;

                var format = fontType == FontTypes.TTF ? FontProgramType.TTF : FontProgramType.OTF;
                // Disposing the BinaryReader also closes fontStream. The bytes are copied into
                // memory first, so the font no longer needs the stream.
                using (var reader = new BinaryReader(fontStream))
                {
                    // Length requires a seekable stream. Reading starts at the current position,
                    // and the cast assumes the length fits in an int.
                    data = reader.ReadBytes((int)fontStream.Length);
                }

                font = new Font(
                    (IPageElement2)FontBuilder.Build(
                        new FontFileInfo(
                            format,
                            new[] {
                                new FontSource2(new BytesFontDataProvider(data)) })),
                    true);

                return font;
            }

            throw new UnsupportedFontTypeException(string.Format(StringTable2.GetString2(-1500387231), fontType.ToString()));
        }

        /// <summary>
        /// Opens a TTF or OTF font from file.
        /// </summary>
        /// <param name="fontFilePath">Path of the font file.</param>
        /// <returns>Instance of font.</returns>
        public static Font OpenFont(string fontFilePath)
        {
            // Same as passing a null metrics path, so no metrics source is added.
            return OpenFont(fontFilePath, null);
        }

        /// <summary>
        /// Opens a Type1 or TrueType font with specific metrics file.
        /// </summary>
        /// <param name="fontFilePath">Path to font file. Must end with <i>.ttf</i>, <i>.pfb</i>.</param>
        /// <param name="metricsFilePath">Path to font metrics file. Must end with <i>.tfm</i> for Type1 fonts or <i>.ufm</i> for TrueType fonts.</param>
        /// <returns>Instance of font.</returns>
        /// <exception cref="UnsupportedFontTypeException"></exception>
        /// <exception cref="PdfException"></exception>
        public static Font OpenFont(string fontFilePath, string metricsFilePath)
        {
            if (!File.Exists(fontFilePath))
            {
                throw new PdfException(StringTable2.GetString2(-1500387324));
            }

            // The extension is lowercased and a fixed substring removed before comparing, so
            // matching ignores case.
            string ext = Path.GetExtension(fontFilePath).ToLower().Replace(StringTable2.GetString2(-1499665088), string.Empty);
            FontProgramType format = FontProgramType.TTF;

            if (ext == StringTable2.GetString2(-1499675833) ||
                ext == StringTable2.GetString2(-1499509739) ||
                ext == StringTable2.GetString2(-1499509733))
            {
                format = FontProgramType.TTF;
            }
            else if (ext == StringTable2.GetString2(-1499505941) ||
                     ext == StringTable2.GetString2(-1499505947))
            {
                format = FontProgramType.Type1;
            }
            else
            {
                throw new UnsupportedFontTypeException(StringTable2.GetString2(-1500387364));
            }

            // The font file source comes first and the metrics source second.
            var data = new List<FontSource2>(2);
            data.Add(new FontSource2(ext, new FileFontDataProvider(fontFilePath)));
            // A null or empty metrics path adds no second source, but a given path must exist.
            if (metricsFilePath != null && metricsFilePath != string.Empty)
            {
                if (!File.Exists(metricsFilePath))
                {
                    throw new PdfException(StringTable2.GetString2(-1500387431));
                }

                // The metrics extension is only lowercased and keeps the substring removed from
                // the font extension above.
                data.Add(new FontSource2(Path.GetExtension(metricsFilePath).ToLower(), new FileFontDataProvider(metricsFilePath)));
            }

            return new Font((IPageElement2)FontBuilder.Build(new FontFileInfo(format, data.ToArray())), true);
        }

        /// <summary>
        /// Load fonts from sources.
        /// </summary>
        public static void LoadFonts()
        {
            FontManager.GetInstance().LoadFonts();
        }

        /// <summary>
        /// Refresh loaded font information.
        /// </summary>
        public static void ReloadFonts()
        {
            // Clearing must come before loading so the reload starts from an empty set of fonts.
            FontManager.GetInstance().ClearFonts();
            FontManager.GetInstance().LoadFonts();
        }
    }
}
