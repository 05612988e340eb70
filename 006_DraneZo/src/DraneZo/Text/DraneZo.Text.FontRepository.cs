using System.Collections.Generic;

namespace DraneZo.Text
{
    using System;
    using System.IO;

    /// <summary>
    /// Global font repository that can be used to find system fonts, substitute missing ones, or set source for font searching and loading.
    /// </summary>
    public sealed class FontRepository
    {
        /// <summary>
        /// Gets collection of font substitutions, each font substitution defines a font that should replace a missing one.
        /// </summary>
        public static FontSubstitutionCollection Substitutions => FontNameNormalizer.GetInstance().GetSubstitutions();

        /// <summary>
        /// Gets collection of font sources, the sources are used to find fonts by font name.
        /// </summary>
        public static FontSourceCollection Sources => FontNameNormalizer.GetInstance().GetSources();

        /// <summary>Search font using system font resources and return data of found font.</summary>
        /// <param name="fontName">System font name.</param>
        /// <returns>data of found font.</returns>
        public static Font FindFont(string fontName)
        {
            // A missing font throws FontNotFoundException; null is never returned.
            FontFile3 descriptor = FontNameNormalizer.GetInstance().FindFont(fontName);
            if (descriptor == null)
            {
                throw new FontNotFoundException(string.Format(null, fontName));
            }

            return new Font(PdfObjectFactory.CreateFontDescriptor(descriptor), true);
        }

        /// <summary>Search font using system font resources and return data of found font.</summary>
        /// <param name="fontName">System font name.</param>
        /// <param name="ignoreCase">Specify search mode: if true the search ignore font name case, if false the search is exact.</param>
        /// <returns>data of found font.</returns>
        public static Font FindFont(string fontName, bool ignoreCase)
        {
            FontFile3 descriptor = FontNameNormalizer.GetInstance().FindFont(fontName, false, ignoreCase);
            if (descriptor == null)
            {
                throw new FontNotFoundException(string.Format(null, fontName));
            }

            return new Font(PdfObjectFactory.CreateFontDescriptor(descriptor), true);
        }

        /// <summary>Search font using system font resources and return data of found font.</summary>
        /// <param name="fontFamilyName">System font name.</param>
        /// <param name="stl">The font style.</param>
        /// <returns>data of found font.</returns>
        public static Font FindFont(string fontFamilyName, FontStyles stl)
        {
            // This overload always searches case-sensitively.
            return FontRepository.FindFont(fontFamilyName, stl, false);
        }

        /// <summary>Search font using system font resources and return data of found font.</summary>
        /// <param name="fontFamilyName">System font name.</param>
        /// <param name="stl">The font style.</param>
        /// <param name="ignoreCase">Specify search mode: if true the search ignore font name case, if false the search is exact.</param>
        /// <returns>data of found font.</returns>
        public static Font FindFont(string fontFamilyName, FontStyles stl, bool ignoreCase)
        {
            // Style suffixes inside the family name are moved into the style and removed from the
            // name. With "Serif--bold" and Italic, the name becomes "Serif", the style becomes
            // Bold|Italic, and four candidates are tried: "Serif--bold--oblique",
            // "Serif--oblique--bold", "Serif--bold--italic" and "Serif--italic--bold".
            FontStyles fstl = stl;
            string fontName = fontFamilyName;
            string boldText = string.Empty;
            HashSet<string> fonts = new HashSet<string>();

            // Suffix matching is case-sensitive, so "--Bold" stays in the name.
            if (fontFamilyName.IndexOf("--bold") != -1)
            {
                fstl |= FontStyles.Bold;
                fontName = fontName.Replace("--bold", string.Empty);
            }

            if (fontFamilyName.IndexOf("--oblique") != -1)
            {
                fstl |= FontStyles.Italic;
                fontName = fontName.Replace("--oblique", string.Empty);
            }

            if (fontFamilyName.IndexOf("--italic") != -1)
            {
                fstl |= FontStyles.Italic;
                fontName = fontName.Replace("--italic", string.Empty);
            }

            // Bold is searched only as a name suffix. With Italic, both suffix orders and both
            // italic spellings are tried.
            if ((fstl & FontStyles.Bold) != 0)
            {
                boldText = "--bold";
            }

            // HashSet does not guarantee enumeration order, so the order of the Add calls does not
            // set which candidate is tried first.
            if ((fstl & FontStyles.Italic) != 0)
            {
                fonts.Add(fontName + boldText + "--oblique");
                fonts.Add(fontName + "--oblique" + boldText);
                fonts.Add(fontName + boldText + "--italic");
                fonts.Add(fontName + "--italic" + boldText);
            }
            else
            {
                fonts.Add(fontName + boldText);
                // Only plain Regular also tries the "--regular" suffix; Bold alone tries just name
                // plus "--bold".
                if (fstl == FontStyles.Regular)
                {
                    fonts.Add(fontName + "--regular");
                }
            }

            FontFile3 descriptor = FontRepository.FindFont(fonts, ignoreCase);
            if (descriptor == null)
            {
                // The message depends on whether any style was asked for or found in the name.
                if (fstl != FontStyles.Regular)
                {
                    throw new PdfException(string.Format(null, fontFamilyName, fstl.ToString()));
                }

                throw new PdfException(string.Format(null, fontFamilyName));
            }

            return new Font(PdfObjectFactory.CreateFontDescriptor(descriptor), true);
        }

        #region Internal Members

        /// <summary>
        /// Find fonts using System fonts resources
        /// </summary>
        internal static Font FindFontInternal(string fontName)
        {
            FontFile3 descriptor = FontNameNormalizer.GetInstance().FindInternalFont(fontName, true);
            if (descriptor == null)
            {
                throw new FontNotFoundException(string.Format(null, fontName));
            }

            return new Font(PdfObjectFactory.CreateFontDescriptor(descriptor), true);
        }

        /// <summary>
        /// Returns the first candidate found without substitution; otherwise it returns a candidate
        /// that was only found through a substitute.
        /// </summary>
        private static FontFile3 FindFont(ICollection<string> fontsStr, bool ignoreCase)
        {
            FontFile3 fontDescriptor = null;
            Dictionary<string, FontFile3> defaultFonts = new Dictionary<string, FontFile3>();

            foreach( string s in fontsStr )
            {
                fontDescriptor = FontNameNormalizer.GetInstance().FindFont(s, false, ignoreCase, out string substitute );
                if (fontDescriptor != null)
                {
                    if (substitute == null)
                    {
                        return fontDescriptor;
                    }
                    // Keys are unique because the only caller passes a HashSet; a collection with
                    // repeated names would make Add throw ArgumentException.
                    defaultFonts.Add(s, fontDescriptor);
                }
            }

            if (defaultFonts.Count > 0)
            {
                foreach (string s in defaultFonts.Keys )
                {
                    return defaultFonts[s];
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Open font from a stream.
        /// </summary>
        public static Font OpenFont(Stream fontStream, FontTypes fontType)
        {
            // Only TTF and OTF streams are accepted; OTF maps to FontFormat2.OT.
            if (fontType != FontTypes.TTF && fontType != FontTypes.OTF)
            {
                throw new UnsupportedFontTypeException(string.Format(null, fontType.ToString()));
            }
            FontFormat2 type = fontType == FontTypes.TTF ? FontFormat2.TTF : FontFormat2.OT;
            byte[] data;
            // Disposing the BinaryReader also closes the caller's stream. The stream must support
            // Length, and bytes are read from its current position.
            using (BinaryReader reader = new BinaryReader(fontStream))
            {
                byte[] content = reader.ReadBytes((int) fontStream.Length);
                data = content;
            }
            return new Font((IFontDescriptor)ElementBase5.Create(new FontFile3(type, new ResourceKey2[] { new ResourceKey2((IDataSource2)new ByteArraySource2(data)) })), true);
        }

        /// <summary>
        /// Open font from file.
        /// </summary>
        /// <returns>Font instance</returns>
        public static Font OpenFont(string fontFilePath)
        {
            // No metrics file is used.
            return FontRepository.OpenFont(fontFilePath, null);
        }

        /// <summary>
        /// Open font from font file and metrics file.
        /// </summary>
        /// <returns>Font instance</returns>
        public static Font OpenFont(string fontFilePath, string metricsFilePath)
        {
            // A missing font file throws PdfException before the extension is checked.
            if (!(File.Exists(fontFilePath)))
            {
                throw new PdfException("Can't find font file specified by fontFilePath");
            }

            // The extension is lower-cased and stripped of its dot, so "Font.TTF" gives "ttf".
            string extension = Path.GetExtension(fontFilePath).ToLower().Replace(".", string.Empty);
            FontFormat2 type = FontFormat2.TTF;
            // Besides "ttf", two more extensions from the string table select TrueType, and "pfb"
            // plus one more select Type1; any other extension throws.
            if (extension == "ttf" || extension == StringTable5.Lookup(-844781588) || extension == StringTable5.Lookup(-844781594))
            {
                type = FontFormat2.TTF;
            }
            else if (extension == "pfb" || extension == StringTable5.Lookup(-844779172))
            {
                type = FontFormat2.Type1;
            }
            else
            {
                throw new UnsupportedFontTypeException("Unsupported font file type");
            }

            // Room for the font file and an optional metrics file.
            var filesMap = new List<ResourceKey2>(2);
            filesMap.Add(new ResourceKey2(extension, (IDataSource2)new FileSource(fontFilePath)));

            // A null or empty metrics path means the font file alone is used; a non-empty path
            // must exist.
            if (metricsFilePath != null && metricsFilePath != string.Empty)
            {
                if (!(File.Exists(metricsFilePath)))
                {
                    throw new PdfException("Can't find font metrics file specified by metricsFilePath");
                }
                    
                filesMap.Add(new ResourceKey2(Path.GetExtension(metricsFilePath).ToLower(), (IDataSource2)new FileSource(metricsFilePath)));
            }

            return new Font((IFontDescriptor)ElementBase5.Create(new FontFile3(type, filesMap.ToArray())),true);
        }

        /// <summary>
        /// Scan system fonts directories to add their font into the collection of globally available fonts.
        /// </summary>
        public static void LoadFonts()
        {
            FontNameNormalizer.GetInstance().LoadFonts();
        }

        /// <summary>
        /// Clears the collection of globally available fonts and re-scan system fonts directories to refill the collection
        /// </summary>
        public static void ReloadFonts()
        {
            // The fonts are cleared first and then loaded again; reversing the calls would leave
            // the set empty.
            FontNameNormalizer.GetInstance().ClearFonts();
            FontNameNormalizer.GetInstance().LoadFonts();
            return;
        }
    }
}
