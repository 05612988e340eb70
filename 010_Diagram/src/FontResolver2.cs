using System;
using System.Collections;
using System.Drawing;

/// <summary>
/// Resolves fonts from the loaded font resources and caches them by face name.
/// </summary>
internal sealed class FontResolver2
{
	private readonly EntryMap fontEntries;
	private readonly object syncRoot = new object();

	protected readonly IDictionary fontCache = DictionaryFactory.ftc();

	/// <summary>
	/// Font entries are loaded once when the resolver is created; faces are read on demand and
	/// cached.
	/// </summary>
	internal FontResolver2(StreamSource[] fontResource)
	{
		this.fontEntries = LoadFontEntries(fontResource);
	}

	/// <summary>
	///  Loads the font entries from the specified resources.
	/// </summary>
	/// <param name="fontResource">The resources</param>
	/// <returns>Return the loaded font entries.</returns>
	[ConditionalWrite(false)]
	private static EntryMap LoadFontEntries(StreamSource[] fontResource)
	{
		EntryMap fonts = new EntryMap(false);
		NamedNode[] fontFaces;
		BinaryDocumentParser fileLoader = new BinaryDocumentParser();

		foreach (StreamSource res in fontResource)
		{
			// A resource that fails to load is skipped so the rest still load.
			try
			{
				fontFaces = fileLoader.ReadSheetsFromSource(res);
				if (fontFaces != null)
				{
					foreach (NamedNode f in fontFaces)
					{
						NamedNode cachedF = (NamedNode)fonts[f.GetValue()];

						// For a duplicate key an enabled entry replaces the stored one; a disabled
						// one is kept only if none exists yet.
						if (cachedF == null || f.GetEnabled())
							fonts[f.GetValue()] = f;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		return fonts;
	}

	/// <summary>
	///  Finds a font by its face name, trying a replacement face when it is not found.
	/// </summary>
	/// <param name="face">Body of the spcified Font</param>
	/// <param name="style">The font style.</param>
	/// <returns>The font, or null if none is found.</returns>
	public FontFace FindFontByName(string face, FontStyle style)
	{
		FontFace h16j = this.GetCachedFont(face, style);

		string replacement = null;
		if (h16j == null)
		{
			if (face == StringTable.GetString2(-231428884))					// Arial
				replacement = StringTable.GetString2(-231461047);
			else if (face == StringTable.GetString2(-231348164))			// MS Shell Dlg
				replacement = StringTable.GetString2(-231348205);			// Tahoma
			else if (face == StringTable.GetString2(-231348176))			// MS Sans Serif
				replacement = StringTable.GetString2(-231347998);
			else if (face == StringTable.GetString2(-231348214))			// EUROSTIL
				replacement = StringTable.GetString2(-231347977);
			else if (face == StringTable.GetString2(-231348193))			// MS UI Gothic
				replacement = StringTable.GetString2(-231348025);
			else
			{
				// Unknown faces fall back to the name without its last word, e.g. a name with a
				// style suffix maps to its base family.
				int spaceIndex = face.LastIndexOf(' ');
				if (spaceIndex >= 0)
					replacement = face.Substring(0, spaceIndex);
			}

			if (DataConversionHelper.HasContent(replacement))
				h16j = this.GetCachedFont(replacement, style);
		}

		return h16j;
	}

	/// <summary>
	/// Finds the default font with the specified style.
	/// </summary>
	/// <param name="style">The font style.</param>
	/// <returns>The font, or null if none is found.</returns>
	public FontFace FindDefaultFont(FontStyle style)
	{
		return this.GetCachedFont(StringTable.GetString2(-231458126), style);
	}

	/// <summary>
	/// Finds the first available font among the loaded entries.
	/// </summary>
	/// <returns>The font, or null if none is found.</returns>
	public FontFace FindAnyFont()
	{

		foreach (NamedNode f in this.fontEntries.GetValueList())
		{
			FontFace font = this.GetCachedFont(f.GetName(), FontStyle.Regular);
			if (font != null)
				return font;
		}

		return null;
	}

	/// <summary>
	/// Finds a font that contains glyphs for all characters of the text.
	/// </summary>
	/// <param name="style">The font style.</param>
	/// <param name="unicodeString">The text to be drawn.</param>
	/// <returns>The font, or null if none is found.</returns>
	[ConditionalWrite(true)]
	public FontFace FindFontForText(FontStyle style, string unicodeString)
	{
		if (unicodeString == null || unicodeString.Length == 0)
			return null;

		FontFace f = null;
		int i;
		IntPair[] codePoints;
		int codePoint;

		foreach (NamedNode fp in this.fontEntries.GetValueList())
		{
			// Each font is tested in turn; the first that has glyphs for every code point is
			// returned.
			f = FontCatalog.GetInstance().TryCreateFont(fp.GetName(), style, string.Empty, null);
			codePoints = CodePointSplitter.GetInstance().SplitCodePoints(unicodeString);

			for (i = 0; i < codePoints.Length; i++)
			{
				codePoint = codePoints[i].first;
				// Line feed and carriage return are ignored, as fonts need no glyphs for them.
				if (codePoint == 10 || codePoint == 13)
					continue;

				if (f.seh().rym(codePoint) == false)
				{
					f = null;
					break;
				}
			}
			// When no font covers the text, the loop ends with f null or with the last candidate's
			// result.
			if (i == codePoints.Length && f != null)
				break;
		}

		return f;
	}

	/// <summary>
	/// Resolves a font, substituting a fallback font and reporting a warning when needed.
	/// </summary>
	/// <param name="face">The requested face name.</param>
	/// <param name="style">The font style.</param>
	/// <param name="resName">An alternative face name.</param>
	/// <param name="wcb">The warning callback.</param>
	/// <returns>The resolved font.</returns>
	public FontFace ResolveFont(string face, FontStyle style, string resName, Aspose.Diagram.IWarningCallback wcb)
	{
		bool substitution = false;

		FontFace f = this.FindFontByName(face, style);

		if (f == null && DataConversionHelper.HasContent(resName))
			f = this.FindFontByName(resName, style);

		// Fallback order: requested face, alternative name, default face, then any loaded font; a
		// warning is raised each time a substitute is found.
		if (f == null)
		{
			substitution = true;
			f = this.FindDefaultFont(style);

			if (f != null && wcb != null)
			{
				string message = GlyphRenderer.FormatRange(face, f.sec());
				wcb.Warning(new Aspose.Diagram.WarningInfo(Aspose.Diagram.WarningType.FontSubstitution, message));
			}
		}

		if (f == null)
		{
			f = this.FindAnyFont();

			if (f != null && wcb != null)
			{
				string message = GlyphRenderer.FormatRange(face, f.sec());
				wcb.Warning(new Aspose.Diagram.WarningInfo(Aspose.Diagram.WarningType.FontSubstitution, message));
			}
		}

		// Resolution throws rather than returning null, so callers always get a font.
		if (f == null)
			throw new InvalidOperationException(StringTable.GetString2(-231348010));

		// The font is marked as substituted only when the default font step was reached.
		f.see(substitution);

		return f;
	}


	/// <summary>
	/// get a font cell family from cache or create a new one
	/// </summary>
	/// <param name="head">The face name.</param>
	/// <param name="style">The font style.</param>
	/// <returns>The font, or null if it cannot be created.</returns>
	[ConditionalWrite(false)]
	private FontFace GetCachedFont(string head, FontStyle style)
	{
		// try to get font cell family from cache.
		FontFaceCache cachedFont = (FontFaceCache)this.fontCache[head];

		if (cachedFont == null)
		{
			// Double-checked lock: the cache is read again under the lock so two threads never
			// build the same face.
			lock (this.syncRoot)
			{
				cachedFont = (FontFaceCache)this.fontCache[head];

				if (cachedFont == null)
				{
					// can't find cached font, create a new one and insert into the cache.
					try
					{
						cachedFont = this.CreateFontFaceCache(head);
						this.fontCache[head] = cachedFont;
					}
					catch (Exception)
					{
						// A failure to build a face returns null and is not cached, so a later
						// call tries again.
						return null;
					}
				}
			}
		}

		// get font with the specified style
		return cachedFont.FindVariant(style, false);
	}


	/// <summary>
	/// create a new font cell family instance
	/// </summary>
	/// <param name="head">The face name.</param>
	/// <returns>The cache holding the variants of the face.</returns>
	private FontFaceCache CreateFontFaceCache(string head)
	{
		// a finder
		FontFaceCache finder = new FontFaceCache(head);

		foreach (NamedNode fp in this.fontEntries.GetValueList())
		{
			// Names match case-insensitively, and every matching entry adds a style variant to the
			// face.
			if (StringHelper.EqualsIgnoreCase(head, fp.GetName()) == false)
				continue;

			FontFace font;

			// load font
			BinaryDocumentParser loader = new BinaryDocumentParser();
			font = loader.ReadFromSource(fp.GetParent(), fp.GetValue());

			// if the font face contains the specified font name, add CellFont into finder.
			if (font.seg(head))
				finder.AddVariant(font);
		}

		return finder;
	}
}
