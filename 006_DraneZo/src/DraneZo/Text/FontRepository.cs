/*
 * Offers static entry points that turn names, files or streams into Font objects through the
 * FontManager singleton. Name lookups resolve to a FontDescriptor, which is wrapped by
 * PdfObjectFactory.CreateFontObject. The styled overload builds candidate names and lets
 * FindFirstFont choose among them. OpenFont reads font data from a stream or files and builds the
 * font through FontBuilder. A lookup that finds nothing throws instead of returning null.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Repository for font registration, substitution, and discovery (public API).
    /// </summary>
    public sealed class FontRepository
    {
        /// <summary>
        /// Substitutions and Sources expose the singleton's shared collections, so changes affect
        /// every later lookup.
        /// </summary>
        public static FontSubstitutionCollection Substitutions
        {
            get
            {
                return FontManager.GetInstance().GetSubstitutions();
            }
        }

        public static FontSourceCollection Sources
        {
            get
            {
                return FontManager.GetInstance().GetSources();
            }
        }

        public static Font FindFont(string fontName)
        {
            FontDescriptor fi = FontManager.GetInstance().FindFontInfo(fontName);

            // The plain name lookup reports a miss as FontNotFoundException.
            if (fi == null)
            {
                throw new FontNotFoundException(string.Format(ResourceStrings.GetString(936942060), fontName));
            }

            return new Font(PdfObjectFactory.CreateFontObject(fi), true);
        }

        public static Font FindFont(string fontName, bool ignoreCase)
        {
            // Same lookup as above, with the flag passed false and case handling chosen by the
            // caller.
            FontDescriptor fi = FontManager.GetInstance().FindFontInfo(fontName, false, ignoreCase);

            if (fi == null)
            {
                throw new FontNotFoundException(string.Format(ResourceStrings.GetString(936942060), fontName));
            }

            return new Font(PdfObjectFactory.CreateFontObject(fi), true);
        }

        public static Font FindFont(string fontFamilyName, FontStyles stl)
        {
            return FindFont(fontFamilyName, stl, false);
        }

        public static Font FindFont(string fontFamilyName, FontStyles stl, bool ignoreCase)
        {
            FontStyles _stl = stl;
            string _fntName = fontFamilyName;
            string _fontSuffix = string.Empty;
            ICollection<string> _fontNamesList = new HashSet<string>();

            // Style markers in the family name are removed from the name and merged into the
            // style. Each check looks at the original name, but the removal works on the
            // already-stripped name.
            if (fontFamilyName.IndexOf(ResourceStrings.GetString(936796112)) != -1)
            {
                _stl |= FontStyles.Bold;
                _fntName = _fntName.Replace(ResourceStrings.GetString(936796112), string.Empty);
            }

            if (fontFamilyName.IndexOf(ResourceStrings.GetString(936697345)) != -1)
            {
                _stl |= FontStyles.Italic;
                _fntName = _fntName.Replace(ResourceStrings.GetString(936697345), string.Empty);
            }

            if (fontFamilyName.IndexOf(ResourceStrings.GetString(936898076)) != -1)
            {
                _stl |= FontStyles.Italic;
                _fntName = _fntName.Replace(ResourceStrings.GetString(936898076), string.Empty);
            }

            // The bold marker becomes a suffix; each italic marker is tried both before and after
            // it.
            if ((_stl & FontStyles.Bold) != 0)
            {
                _fontSuffix = ResourceStrings.GetString(936796112);
            }

            // With Bold|Italic and base name N, the four candidates are N+bold+italic1,
            // N+italic1+bold, N+bold+italic2 and N+italic2+bold. The set drops repeats, and its
            // enumeration order decides which candidate is tried first.
            if ((_stl & FontStyles.Italic) != 0)
            {
                _fontNamesList.Add(_fntName + _fontSuffix + ResourceStrings.GetString(936697345));
                _fontNamesList.Add(_fntName + ResourceStrings.GetString(936697345) + _fontSuffix);
                _fontNamesList.Add(_fntName + _fontSuffix + ResourceStrings.GetString(936898076));
                _fontNamesList.Add(_fntName + ResourceStrings.GetString(936898076) + _fontSuffix);
            }
            else
            {
                _fontNamesList.Add(_fntName + _fontSuffix);
                // With no style at all, the plain name and one more suffixed form are tried.
                if (_stl == 0)
                {
                    _fontNamesList.Add(_fntName + ResourceStrings.GetString(936797726));
                }
            }

            FontDescriptor fi = FindFirstFont(_fontNamesList, ignoreCase);
            if (fi == null)
            {
                // Unlike the other overloads, a miss here throws PdfException, and the message
                // includes the style when one was asked for.
                if (_stl != 0)
                {
                    throw new PdfException(string.Format(ResourceStrings.GetString(936941967), fontFamilyName, _stl.ToString()));
                }

                throw new PdfException(string.Format(ResourceStrings.GetString(936942060), fontFamilyName));
            }

            return new Font(PdfObjectFactory.CreateFontObject(fi), true);
        }

        internal static Font FindFontExact(string fileName)
        {
            // Same shape as FindFont, but it uses the exact-match lookup with its flag set to
            // true.
            FontDescriptor fi = FontManager.GetInstance().FindFontInfoExact(fileName, true);

            if (fi == null)
            {
                throw new FontNotFoundException(string.Format(ResourceStrings.GetString(936942060), fileName));
            }

            return new Font(PdfObjectFactory.CreateFontObject(fi), true);
        }

        private static FontDescriptor FindFirstFont(ICollection<string> fontList, bool ignoreCase)
        {
            var _fonts = new Dictionary<string, FontDescriptor>();
            FontDescriptor _fi = null;
            foreach(var _font in fontList)
            {
                // A match that reports no secondary font is returned at once. Other matches are
                // kept as fallbacks.
                _fi = FontManager.GetInstance().FindFontInfo(_font, false, ignoreCase, out string _secondaryFont);
                if (_fi != null)
                {
                    if (_secondaryFont == null)
                    {
                        return _fi;
                    }
                    _fonts.Add(_font, _fi);
                }
            }
            // With no direct match, the first stored fallback is returned. An empty or fully
            // unmatched list gives null.
            if (_fonts.Count > 0)
            {
                foreach(var _key in _fonts.Keys)
                {
                    return _fonts[_key];
                }
            }
            return null;
        }

        public static Font OpenFont(Stream fontStream, FontTypes fontType)
        {
            // Only TTF and OTF streams are accepted; any other type throws
            // UnsupportedFontTypeException.
            if (fontType == FontTypes.TTF || fontType == FontTypes.OTF)
            {
                FontFileFormat _fontType = fontType == FontTypes.TTF ? FontFileFormat.TTF : FontFileFormat.OTF;
                byte[] _data;
                // The whole stream is read into memory, so it must support Length and hold under 2
                // GB. Disposing the reader also closes the caller's stream.
                using (BinaryReader _reader = new BinaryReader(fontStream))
                {
                    _data = _reader.ReadBytes((int)fontStream.Length);
                }

                return new Font((IDocumentAccessor)FontBuilder.Build(new FontDescriptor(_fontType, new FontSourceEntry[] { new FontSourceEntry((ArchiveHeader)new InMemoryFontData(_data)) })), true);
            }

            throw new UnsupportedFontTypeException(string.Format(ResourceStrings.GetString(936942011), fontType.ToString()));
        }

        public static Font OpenFont(string fontFilePath)
        {
            return OpenFont(fontFilePath, null);
        }

        public static Font OpenFont(string fontFilePath, string metricsFilePath)
        {
            if (!System.IO.File.Exists(fontFilePath))
            {
                throw new PdfException(ResourceStrings.GetString(936941918));
            }

            // The extension is lower-cased and a fixed substring removed before it is compared.
            // Two groups of extensions map to TTF, one to Type1, and anything else throws.
            string _font = Path.GetExtension(fontFilePath).ToLower().Replace(ResourceStrings.GetString(936669754), string.Empty);
            FontFileFormat _fontType = FontFileFormat.TTF;

            if (_font == ResourceStrings.GetString(936664239))
            {
                _fontType = FontFileFormat.TTF;
            }
            else if (_font == ResourceStrings.GetString(936891201) || _font == ResourceStrings.GetString(936891211))
            {
                _fontType = FontFileFormat.TTF;
            }
            else if (_font == ResourceStrings.GetString(936887355) || _font == ResourceStrings.GetString(936887345))
            {
                _fontType = FontFileFormat.Type1;
            }
            else
            {
                throw new UnsupportedFontTypeException(ResourceStrings.GetString(936941942));
            }

            var objects = new List<FontSourceEntry>(2);
            objects.Add(new FontSourceEntry(_font,
                (ArchiveHeader)new FileFontData(fontFilePath)));

            // The metrics file is optional: null or empty skips it, while a path that does not
            // exist throws PdfException.
            if (metricsFilePath != null && metricsFilePath != string.Empty)
            {
                if (!System.IO.File.Exists(metricsFilePath))
                {
                    throw new PdfException(ResourceStrings.GetString(936941875));
                }

                objects.Add(new FontSourceEntry(System.IO.Path.GetExtension(metricsFilePath).ToLower(),
                    (ArchiveHeader)new FileFontData(metricsFilePath)));
            }

            return new Font((IDocumentAccessor)FontBuilder.Build(new FontDescriptor(_fontType, objects.ToArray())), true);
        }

        public static void LoadFonts()
        {
            FontManager.GetInstance().LoadFonts();
        }

        /// <summary>
        /// Resets the manager's font state before loading, so fonts are found again from the
        /// current sources.
        /// </summary>
        public static void ReloadFonts()
        {
            FontManager.GetInstance().ResetFonts();
            FontManager.GetInstance().LoadFonts();
        }
    }
}
