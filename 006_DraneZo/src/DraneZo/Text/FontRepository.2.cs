namespace DraneZo.Text
{
    using DraneZo;
    using DraneZo.Text;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Holds standard fonts and implements searching feature.
    /// </summary>
    public sealed class FontRepository
    {
	/// <summary>
	/// Returns regular expressions and their substitutions
	/// </summary>
	public static FontSubstitutionCollection Substitutions
	{
		get { return FontManager.GetInstance().GetSubstitutions(); }
    }

	/// <summary>
	/// Returns the font sources.
	/// </summary>
	public static FontSourceCollection Sources
	{
		get { return FontManager.GetInstance().GetSources(); }
    }

        /// <summary>
        /// Finds the named font. If not matching font is found, exception is thrown.
        /// </summary>
        /// <param name="fontName">The name of the font.</param>
	/// <returns>New font instance.</returns>
        public static Font FindFont(string fontName)
        {
            // Throws FontNotFoundException instead of returning null when no font matches.
            FontManager fontSource = FontManager.GetInstance();

            FontProgram fontdata = fontSource.FindFont(fontName);
            if (fontdata == null)
            {
                throw new FontNotFoundException(string.Format(StringTable3.Get(-1480153970), fontName));
            }

            return new Font(FontFactory.CreateFontModel(fontdata), true);
        }

        /// <summary>
        /// Finds the named font. If no matching font is found, exception is thrown.
        /// </summary>
        /// <param name="fontName">The name of the font.</param>
        /// <param name="ignoreCase">specifies if the font should be searched for in case sensitive manner.</param>
	/// <returns>New font instance.</returns>
        public static Font FindFont(string fontName, bool ignoreCase)
        {
            FontManager fontSource = FontManager.GetInstance();

            FontProgram fontdata = fontSource.FindFont(fontName, false, ignoreCase);
            if (fontdata == null)
            {
                throw new FontNotFoundException(string.Format(StringTable3.Get(-1480153970), fontName));
            }

            return new Font(FontFactory.CreateFontModel(fontdata), true);
        }

	/// <summary>
	///  Finds the font with given font family name. This method recognizes modifiers for bold and italic styles, e.g. Verdana [Bold] and Courier New [Bold Italic]. If more than one variant matches the modifiers, exception is thrown.
	/// </summary>
	/// <param name="fontFamilyName">Font family name.</param>
	/// <param name="stl">Set of <see cref="FontStyles"/> values specifying the preferred modifications to use</param>
	/// <exception cref="DraneZo.PdfException">Thrown if the font can't be found.</exception> 
	public static Font FindFont(string fontFamilyName, FontStyles stl)
	{
		// Case-sensitive search.
		return FindFont(fontFamilyName, stl, false);
	}

	/// <summary>
	///  Finds the font with given font family name. This method recognizes modifiers for bold and italic styles, e.g. Verdana [Bold] and Courier New [Bold Italic]. If more than one variant matches the modifiers, exception is thrown.
	/// </summary>
	/// <param name="fontFamilyName">Font family name.</param>
	/// <param name="stl">Set of <see cref="FontStyles"/> values specifying the preferred modifications to use.</param>
	/// <param name="ignoreCase">Specifies whether the case-sensitive search should be used for font searching.</param>
	/// <exception cref="DraneZo.PdfException">Thrown if the font can't be found.</exception> 
	public static Font FindFont(string fontFamilyName, FontStyles stl, bool ignoreCase)
	{
		// Style markers found in the family name are added to stl and cut from the search string,
		// so the candidates below rebuild them in every order.
		FontStyles styles = stl;
		string searchString = fontFamilyName;
		string styleModifierString = string.Empty;
		HashSet<string> fontsToFind = new HashSet<string>();

		// Check for various font family names.
		if (fontFamilyName.IndexOf(StringTable3.Get(-1480036758)) != -1)
		{
			styles |= FontStyles.Bold;
			searchString = searchString.Replace(StringTable3.Get(-1480036758), string.Empty);
		}

		if (fontFamilyName.IndexOf(StringTable3.Get(-1479872582)) != -1)
		{
			styles |= FontStyles.Italic;
			searchString = searchString.Replace(StringTable3.Get(-1479872582), string.Empty);
		}

		if (fontFamilyName.IndexOf(StringTable3.Get(-1479942233)) != -1)
		{
			styles |= FontStyles.Italic;
			searchString = searchString.Replace(StringTable3.Get(-1479942233), string.Empty);
		}

		// Create list of candidate font names.
		if ((styles & FontStyles.Bold) != 0)
		{
			styleModifierString = StringTable3.Get(-1480036758);
		}

		// With italic, the bold marker goes before and after each of the two italic markers.
		// Example: family F with bold B and italic markers I1, I2 gives FBI1, FI1B, FBI2, FI2B.
		// Without bold, B is empty and the set keeps only FI1 and FI2.
		if ((styles & FontStyles.Italic) != 0)
		{
			fontsToFind.Add(searchString + styleModifierString + StringTable3.Get(-1479872582));
			fontsToFind.Add(searchString + StringTable3.Get(-1479872582) + styleModifierString);
			fontsToFind.Add(searchString + styleModifierString + StringTable3.Get(-1479942233));
			fontsToFind.Add(searchString + StringTable3.Get(-1479942233) + styleModifierString);
		}
		else
		{
			// Without italic there is one candidate: the name plus the bold marker, if any. With
			// no style at all, one more suffix is also tried.
			fontsToFind.Add(searchString + styleModifierString);

			if (styles == 0)
			{
				fontsToFind.Add(searchString + StringTable3.Get(-1480042585));
			}
		}

		// Look for a font by any of the candidate names.
		var xfontdata = FindFont(fontsToFind, ignoreCase);
		if (xfontdata == null)
		{
			// The message names the styles only when some style was requested or found in the
			// name.
			if (styles != 0)
			{
				throw new PdfException(string.Format(StringTable3.Get(-1480153939), fontFamilyName, styles.ToString()));
			}
			else
			{
				throw new PdfException(string.Format(StringTable3.Get(-1480153970), fontFamilyName));
			}
		}

		return new Font(FontFactory.CreateFontModel(xfontdata), true);
	}

        /// <summary>
        /// Uses LookupFont rather than FindFont, and throws FontNotFoundException when it yields
        /// null.
        /// </summary>
        internal static Font GetFontByName(string name)
        {
            FontManager fontSource = FontManager.GetInstance();

            FontProgram fontdata = fontSource.LookupFont(name, true);
            if (fontdata == null)
            {
                throw new FontNotFoundException(string.Format(StringTable3.Get(-1480153970), name));
            }

            return new Font(FontFactory.CreateFontModel(fontdata), true);
        }

        /// <summary>
        /// The first candidate found with fontFoundInDocument null is returned at once. Candidates
        /// found with a document name are held and one is returned only if no other match appears.
        /// HashSet order is unspecified, so "first" follows that order. The set keeps keys unique,
        /// and a duplicate from another collection would make Add throw.
        /// </summary>
        private static FontProgram FindFont(ICollection<string> styleToCheck, bool ignoreCase)
        {
            FontProgram font = null;
            Dictionary<string, FontProgram> foundFonts = new Dictionary<string, FontProgram>();

            // Checks all styles. If we need font with Bold and Italic - search Bold-Italic, than Italic-Bold, than Bold and Italic, than first matching font.
            foreach (var style in styleToCheck)
            {
                string fontFoundInDocument;
                font = FontManager.GetInstance().FindFont(style, false, ignoreCase, out fontFoundInDocument);

                if (font != null)
                {
                    if (fontFoundInDocument == null)
                    {
                        return font;
                    }

                    foundFonts.Add(style, font);
                }
            }

            // If no suitable (bold or italic) font were found in the styleToCheck list, use the first available font.
            if (foundFonts.Count > 0)
            {
                foreach (var key in foundFonts.Keys)
                {
                    return foundFonts[key];
                }
            }

            return null; // No one suitable font was found
        }

        /// <summary>
        /// Opens the font from file stream.
        /// </summary>
        /// <param name="fontStream">The fontstream.</param>
        /// <param name="fontType">Type of the font.</param>
        /// <returns>The <see cref="DraneZo.Text.Font"/> instance.</returns>
        public static Font OpenFont(Stream fontStream, FontTypes fontType)
        {
            // Only TTF and OTF are read; any other type throws UnsupportedFontTypeException. Up to
            // Length bytes are read from the current position, so the stream should be at its
            // start. Disposing the BinaryReader also closes the caller's stream.
            byte[] fontData = null;
            if (fontType == FontTypes.TTF || fontType == FontTypes.OTF)
            {
                FontType2 realTyp = fontType == FontTypes.TTF ? FontType2.TTF : FontType2.OTF;
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(fontStream))
                {
                    var ddd = br.ReadBytes((int)fontStream.Length);
                    fontData = ddd;
                }

                return new Font((IElementNode2)FontLoader.Load(new FontProgram(realTyp, new FontFileEntry[] { new FontFileEntry((DataStream)new ByteArrayDataSource(fontData)) })), true);
            }

            throw new UnsupportedFontTypeException($"{fontType} is not supported by the OpenFont() method. Currently only TTF and OTF fonts are supported.");
        }

        /// <summary>
        /// Opens the specified font.
        /// </summary>
        /// <param name="fontFilePath">The font file path.</param>
        /// <returns>The <see cref="DraneZo.Text.Font"/> instance.</returns>
        public static Font OpenFont(string fontFilePath)
        {
            return OpenFont(fontFilePath, (string)null);
        }

        /// <summary>
        /// Opens the specified type1 font.
        /// </summary>
        /// <param name="fontFilePath">The font file path.</param>
        /// <param name="metricsFilePath">The font metric file path.</param>
        /// <returns>The <see cref="DraneZo.Text.Font"/> instance.</returns>
        public static Font OpenFont(string fontFilePath, string metricsFilePath)
        {
            if (!File.Exists(fontFilePath))
            {
                throw new PdfException(StringTable3.Get(-1480153316));
            }

            string extension = Path.GetExtension(fontFilePath).ToLower().Replace(StringTable3.Get(-1479916640), string.Empty);
            FontType2 fileType = FontType2.TTF;
            // The extension is lowercased and has a string removed before comparison. Three values
            // map to TTF and two to Type1, and anything else throws.
            if (extension == StringTable3.Get(-1479905836) || extension == StringTable3.Get(-1479941384) || extension == StringTable3.Get(-1479941426))
            {
                fileType = FontType2.TTF;
            }
            else if (extension == StringTable3.Get(-1479936930) || extension == StringTable3.Get(-1479936952))
            {
                fileType = FontType2.Type1;
            }
            else
            {
                throw new UnsupportedFontTypeException(StringTable3.Get(-1480153308));
            }

            // Capacity two: the font file plus the optional metrics file.
            List<FontFileEntry> files = new List<FontFileEntry>(2);
            files.Add(new FontFileEntry(extension, (DataStream)new FilePathDataSource(fontFilePath)));
            // A null or empty metrics path adds no second entry, and a non-empty one must exist.
            // Its extension is lowercased but not put through the Replace used on the font file's
            // extension.
            if (metricsFilePath != null && metricsFilePath != string.Empty)
            {
                if (!File.Exists(metricsFilePath))
                {
                    throw new PdfException(StringTable3.Get(-1480153119));
                }

                files.Add(new FontFileEntry(Path.GetExtension(metricsFilePath).ToLower(), (DataStream)new FilePathDataSource(metricsFilePath)));
            }

            return new Font((IElementNode2)FontLoader.Load(new FontProgram(fileType, files.ToArray())), true);
        }

        /// <summary>
        ///  Synchronously loads all fonts.
        /// </summary>
        public static void LoadFonts()
        {
            FontManager.GetInstance().LoadFonts();
        }

        /// <summary> 
        /// Reloads all fonts.
        /// </summary>
        public static void ReloadFonts()
        {
            FontManager.GetInstance().Reset();
            FontManager.GetInstance().LoadFonts();
        }
	}
}
