namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// FontRepository stores fonts available for current applications.
    /// </summary>
    public sealed class FontRepository
    {
        /// <summary>
        /// Gets font substitution collection
        /// </summary>
        public static FontSubstitutionCollection Substitutions
        {
            // Both properties return collections held by FontManager.GetInstance(), not by any
            // document.
            get { return FontManager.GetInstance().GetSubstitutions(); }
        }

        /// <summary>
        /// Gets font source collection
        /// </summary>
        public static FontSourceCollection Sources
        {
            get { return FontManager.GetInstance().GetSources(); }
        }

        /// <summary>
        /// Searches for a font matching the given name in the collection of available fonts
        /// </summary>
        /// <param name="fontName">Font name to have to search</param>
        /// <exception cref="FontNotFoundException"><paramref name="fontName"/> font is not present in search collection.</exception>        
        public static Font FindFont(string fontName)
        {
            // Case-sensitive lookup. When nothing matches, FontNotFoundException is thrown instead
            // of returning null.
            var font = FontManager.GetInstance().FindFontMatch(fontName);
            if (font == null) throw new FontNotFoundException(string.Format(StringTable.GetString(516778387), fontName));
            return new Font(FontConverter.CreateFontHandle(font), true);
        }

        /// <summary>
        /// Searches for a font matching the given name in the collection of available fonts
        /// </summary>
        /// <param name="fontName">Font name to have to search</param>
        /// <param name="ignoreCase">if true, it ignores case mismatches between given name and fonts collection</param>
        /// <exception cref="FontNotFoundException"><paramref name="fontName"/> font is not present in search collection.</exception>        
        public static Font FindFont(string fontName, bool ignoreCase)
        {
            var font = FontManager.GetInstance().FindFontMatch(fontName, false, ignoreCase);
            if (font == null) throw new FontNotFoundException(string.Format(StringTable.GetString(516778387), fontName));
            return new Font(FontConverter.CreateFontHandle(font), true);
        }

        /// <summary>
        /// Searches for a font matching the given name in the collection of available fonts
        /// </summary>
        /// <param name="fontFamilyName">The name of the font family.</param>
        /// <param name="stl">The <b>FontStyles</b> of the font to find.</param>
        /// <exception cref="PdfException"><paramref name="fontFamilyName"/> font is not present in search collection.</exception>        
        public static Font FindFont(string fontFamilyName, FontStyles stl)
        {
            // Case-sensitive by default.
            return FindFont(fontFamilyName, stl, false);
        }

        /// <summary>
        /// Searches for a font matching the given name in the collection of available fonts
        /// </summary>
        /// <param name="fontFamilyName">The name of the font family.</param>
        /// <param name="stl">The <b>FontStyles</b> of the font to find.</param>
        /// <param name="ignoreCase">if true, it ignores case mismatches between given name and fonts collection</param>
        /// <exception cref="PdfException"><paramref name="fontFamilyName"/> font is not present in search collection.</exception>        
        public static Font FindFont(string fontFamilyName, FontStyles stl, bool ignoreCase)
        {
            // Style markers found in the family name are removed from searchName and added to the
            // style. A name that carries a marker and the matching FontStyles flag therefore
            // produce the same search.
            FontStyles fontStl = stl;
            string searchName = fontFamilyName, postfix = string.Empty;

            HashSet<string> fontNames = new HashSet<string>();
            if (fontFamilyName.IndexOf(StringTable.GetString(516137006)) != -1)
            {
                fontStl |= FontStyles.Bold;
                searchName = searchName.Replace(StringTable.GetString(516137006), string.Empty);
            }

            if (fontFamilyName.IndexOf(StringTable.GetString(515973613)) != -1)
            {
                fontStl |= FontStyles.Italic;
                searchName = searchName.Replace(StringTable.GetString(515973613), string.Empty);
            }

            // Two different markers both mean italic, and each is removed independently.
            if (fontFamilyName.IndexOf(StringTable.GetString(516035043)) != -1)
            {
                fontStl |= FontStyles.Italic;
                searchName = searchName.Replace(StringTable.GetString(516035043), string.Empty);
            }

            // postfix holds the bold marker and is placed before and after either italic marker.
            if ((fontStl & FontStyles.Bold) != 0)
            {
                postfix = StringTable.GetString(516137006);
            }

            // Example: Bold|Italic gives four candidate names. With Italic alone postfix is empty,
            // so the pairs coincide and the set keeps two.
            if ((fontStl & FontStyles.Italic) != 0)
            {
                fontNames.Add(searchName + postfix + StringTable.GetString(515973613));
                fontNames.Add(searchName + StringTable.GetString(515973613) + postfix);
                fontNames.Add(searchName + postfix + StringTable.GetString(516035043));
                fontNames.Add(searchName + StringTable.GetString(516035043) + postfix);
            }
            else
            {
                // Without italic one name is tried. With no style at all, a second name with
                // another suffix is added.
                fontNames.Add(searchName + postfix);
                if (fontStl == 0)
                    fontNames.Add(searchName + StringTable.GetString(516135395));
            }

            var font = FindFirstMatch(fontNames, ignoreCase);

            if (font == null)
            {
                // The message includes the style only when one was requested or taken from the
                // name.
                if (fontStl != 0)
                {
                    throw new DraneZo.PdfException(string.Format(StringTable.GetString(516778486), fontFamilyName, fontStl.ToString()));
                }

                throw new DraneZo.PdfException(string.Format(StringTable.GetString(516778387), fontFamilyName));
            }

            return new Font(FontConverter.CreateFontHandle(font), true);
        }

        /// <summary>
        /// Returns the first candidate whose match reports no realName, otherwise one of the
        /// collected matches, or null when nothing matches. dNames.Add throws on a repeated name,
        /// so names must be distinct; the HashSet built in FindFont keeps them distinct.
        /// </summary>
        private static FontMatch FindFirstMatch(ICollection<string> names, bool ignoreCase)
        {
            FontMatch fd = null;
            Dictionary<string, FontMatch> dNames = new Dictionary<string, FontMatch>();
            string realName;
            foreach (string name in names)
            {
                fd = FontManager.GetInstance().FindFontMatch(name, false, ignoreCase, out realName);
                if (fd != null)
                {
                    // A null realName is taken as an exact hit and ends the search at once.
                    if (realName == null)
                        return fd;

                    dNames.Add(name, fd);
                }
            }

            if (dNames.Count > 0)
            {
                foreach (string name in dNames.Keys)
                {
                    return dNames[name];
                }
            }

            return null;
        }

        /// <summary>
        /// Creates Font object from Stream
        /// </summary>
        /// <param name="fontStream">Font stream</param>
        /// <param name="fontType">Font type</param>
        /// <exception cref="UnsupportedFontTypeException"><paramref name="fontType"/> font that can't be reading</exception>
        public static Font OpenFont(Stream fontStream, FontTypes fontType)
        {
            byte[] fontProgram = null;

            // Only Type1 and OTF streams are read; every other type throws
            // UnsupportedFontTypeException.
            if (fontType == FontTypes.Type1 || fontType == FontTypes.OTF)
            {
                FontFormat cffTyp = fontType == FontTypes.Type1 ? FontFormat.Type1 : FontFormat.OpenType;

                // Disposing the reader also closes fontStream. Length must be available, so the
                // stream has to be seekable, and its size must fit in an int.
                using (BinaryReader reader = new BinaryReader(fontStream))
                {
                    fontProgram = reader.ReadBytes((int)fontStream.Length);
                }

                return new Font((FontHandle)FontFactory2.Create(new FontMatch(cffTyp, new FontFileEntry[] { new FontFileEntry((IFontData)new FontDataBytes(fontProgram)) })), true);
            }

            throw new UnsupportedFontTypeException(string.Format(StringTable.GetString(516778458), fontType.ToString()));
        }

        /// <summary>
        /// Creates Font object from Stream
        /// </summary>
        /// <param name="fontFilePath">Path to Type1 or TrueType font file on disk</param>       
        /// <exception cref="UnsupportedFontTypeException"> is not a Type1 or TrueType font.
        /// -OR-
        /// <paramref name="fontFilePath"/> is not a valid font.
        /// </exception>
        /// <exception cref="PdfException"><paramref name="fontFilePath"/> is not exist</exception>
        public static Font OpenFont(string fontFilePath)
        {
            // Passes null, so only the font file is used.
            return OpenFont(fontFilePath, null);
        }

        /// <summary>
        /// Creates Type1 Font object from Streams
        /// </summary>
        /// <param name="fontFilePath">Path to Type1 font PFB file on disk</param>  
        /// <param name="metricsFilePath">Path to Type1 font PFM or PFB file on disk. If null is specified - font metrics will be extracted automatically.</param>        
        /// <exception cref="UnsupportedFontTypeException"> is not a Type1 or TrueType font.
        /// -OR-
        /// <paramref name="fontFilePath"/> is not a valid font.
        /// -OR-
        /// <paramref name="metricsFilePath"/> is not a valid font.
        /// </exception>
        /// <exception cref="PdfException"><paramref name="fontFilePath"/> is not exist.
        /// -OR-
        /// <paramref name="metricsFilePath"/> is not exist.
        /// </exception>
        public static Font OpenFont(string fontFilePath, string metricsFilePath)
        {
            // Existence is checked before the extension, so a missing file gives PdfException even
            // when its extension is unsupported.
            if (!System.IO.File.Exists(fontFilePath))
                throw new PdfException(StringTable.GetString(516777989));

            // The extension is lower-cased before comparing, so extension matching ignores case.
            string fontType = System.IO.Path.GetExtension(fontFilePath).ToLower().Replace(StringTable.GetString(516001238), string.Empty);

            // Three extensions map to TTF and two to Type1; anything else throws.
            FontFormat type = FontFormat.TTF;
            if (fontType == StringTable.GetString(516006723) || fontType == StringTable.GetString(516041808) || fontType == StringTable.GetString(516041802))
            {
                type = FontFormat.TTF;
            }
            else if (fontType == StringTable.GetString(516045818) || fontType == StringTable.GetString(516045760))
            {
                type = FontFormat.Type1;
            }
            else
            {
                throw new UnsupportedFontTypeException(StringTable.GetString(516778093));
            }

            // Capacity 2: the font file plus an optional metrics file.
            List<FontFileEntry> parts = new List<FontFileEntry>(2);
            parts.Add(new FontFileEntry(fontType, (IFontData)new FontFileStream(fontFilePath)));

            // A null or empty path both mean no metrics file.
            if (metricsFilePath != null && metricsFilePath != string.Empty)
            {
                if (!System.IO.File.Exists(metricsFilePath))
                    throw new PdfException(StringTable.GetString(516778146));

                // The metrics extension is only lower-cased, without the Replace applied to
                // fontType.
                parts.Add(new FontFileEntry(System.IO.Path.GetExtension(metricsFilePath).ToLower(), (IFontData)new FontFileStream(metricsFilePath)));
            }

            FontMatch fd = new FontMatch(type, parts.ToArray());
            return new Font((FontHandle)FontFactory2.Create(fd), true);
        }

        /// <summary>
        /// Loads all fonts from specified folders
        /// </summary>
        public static void LoadFonts()
        {
            FontManager.GetInstance().LoadAllFonts();
        }

        /// <summary>
        /// Reloads all fonts from specified folders
        /// </summary>
        public static void ReloadFonts()
        {
            // Unlike LoadFonts, the fonts already loaded are cleared first.
            FontManager.GetInstance().ClearFonts();
            FontManager.GetInstance().LoadAllFonts();
        }
    }
}
