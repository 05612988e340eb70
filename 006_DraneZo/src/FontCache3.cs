/*
 * Resolves each text font to a location name, preferring to reuse a font that is already
 * registered, then an installed font built from the cleaned base name, and only then copying the
 * font's stream into an in-memory list. A new stream is skipped when its MD5 hash plus style key
 * has been seen before. The string FindFamily only answers for names registered that way. A
 * one-entry cache (lastKey, currentLocation, currentFlags) short-circuits repeated lookups. In one
 * mode it also subtracts a measured space width from the caller's offset; in every other case that
 * offset ends at zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal sealed class FontCache3
{
	/// <summary>
	/// The low four bits are cast to FontStyle through a 0x0F mask, so DoubleStrikeout (16) is
	/// dropped by those casts.
	/// </summary>
	[Flags]
	internal enum FontStyleFlags
	{
		/// <summary>Regular text in normal font forecolor.</summary>
		Regular = 0,
		/// <summary>Text is bold.</summary>
		Bold = 1,
		/// <summary>Text is in italics.</summary>
		Italic = 2,
		/// <summary>Text is underlined.</summary>
		Underline = 4,
		/// <summary>Text is struck out.</summary>
		Strikeout = 8,
		DoubleStrikeout = 16,
	}

	/// <summary>
	/// Holds baseFlags of the last resolved font and is compared with combinedFlags on the fast
	/// path.
	/// </summary>
	private FontStyleFlags currentFlags;
	private string currentLocation;
	/// <summary>
	/// Converted in-memory copies, appended by AddStream in the same step that adds a name to
	/// familyNames.
	/// </summary>
	private List<Stream> fontStreams = new List<Stream>();
	private List<string> familyNames = new List<string>();
	/// <summary>
	/// Author plus FontStyle keys of fonts resolved to an installed font; when a key is present,
	/// baseFlags are OR'd into the returned flags.
	/// </summary>
	private IList<string> usedStyleKeys = new List<string>();
	private Dictionary<TextFont, ItemSettings> fontMap = new Dictionary<TextFont, ItemSettings>();
	private Dictionary<ItemSettings, string> fontLocations = new Dictionary<ItemSettings, string>();
	private Dictionary<string, string> hashLocations = new Dictionary<string, string>();
	private Dictionary<string, FontStyleFlags> styleFlags = new Dictionary<string, FontStyleFlags>();
	// Measured advance of ' ' per font key and size.
	private Dictionary<string, Dictionary<float, float>> spaceWidths = new Dictionary<string, Dictionary<float, float>>();
	// Last looked-up font name; its result is kept in currentLocation.
	private string lastKey = string.Empty;
	public FontCache3()
	{
	}

	/// <summary>Return font location by font name</summary>
	public string FindFamily(string name)
	{
		// A repeated name returns the cached result without searching the list.
		if (lastKey == name)
			return currentLocation;
		// Unregistered names return null and leave the cache unchanged.
		string location = familyNames.Contains(name) ? name : null;
		if (location != null)
		{
			lastKey = name;
			currentLocation = location;
		}
		return location;
	}

	public List<string> FamilyNames()
	{
		return (familyNames);
	}

	public List<Stream> FontStreams()
	{
		return (fontStreams);
	}

	/// <summary>
	/// Stripping applies only when the author is longer than 7 characters and index 6 is '+'; for
	/// example, "ABCDEF+Name" becomes "Name". Markers are matched case-insensitively and removed by
	/// fixed lengths; the first two also set Bold and Italic.
	/// </summary>
	private static string GetBaseName(ItemSettings font, out FontStyleFlags flags)
	{
		string name = font.GetAuthor(), index;

		flags = FontStyleFlags.Regular;
		if (name.Length > 7) // remove custom subset symbols and postfix(style)
		{
			if (name[6] == '+')
			{
				name = name.Substring(7);
				int position = name.ToLower().IndexOf(StringDecoder2.GetString(1580697670));
				if (position != -1)
				{
					flags |= FontStyleFlags.Bold;
					name = name.Remove(position, 4);
				}

				position = name.ToLower().IndexOf(StringDecoder2.GetString(1580697696));
				if (position != -1)
				{
					flags |= FontStyleFlags.Italic;
					name = name.Remove(position, 6);
				}

				position = name.ToLower().IndexOf(StringDecoder2.GetString(1580697638));
				if (position != -1)
				{
					name = name.Remove(position, 9);
				}

				position = name.ToLower().IndexOf(StringDecoder2.GetString(1580909850));
				if (position != -1)
				{
					name = name.Remove(position, 10);
				}

				position = name.ToLower().IndexOf(StringDecoder2.GetString(1581165849));
				if (position != -1)
				{
					name = name.Remove(position, 9);
				}
			}
		}
		// Trims separators that marker removal can leave behind. The check reads the original
		// author again because name has already changed.
		if (font.GetAuthor().Length > 7)
		{
			if (font.GetAuthor()[6] == '+')
				name = name.Trim(new char[] { ' ', '+', '-', ':', ';', ',' });
		}
		return (name);
	}
	/// <summary>
	/// Hashes from the stream's current position, then rewinds to 0, so the stream must be
	/// seekable. Each hash byte is formatted and appended in order.
	/// </summary>
	private static string ComputeHash(Stream stream)
	{
		byte[] hash;
		using (MD5 md5 = MD5.Create())
			hash = md5.ComputeHash(stream);
		stream.Seek(0, SeekOrigin.Begin);
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < hash.Length; ++i)
		{
			builder.Append(hash[i].ToString(StringDecoder2.GetString(1580695955)));
		}

		return builder.ToString();
	}
	// Returns measured advance of the space character at the given size
	private float GetSpaceWidth(string key, float size, TextFont font)
	{
		if (!spaceWidths.ContainsKey(key))
			spaceWidths[key] = new Dictionary<float, float>();
		if (!spaceWidths[key].ContainsKey(size))
			spaceWidths[key][size] = font.GetFont().MeasureChar(' ', size);
		return spaceWidths[key][size];
	}
	private int AddStream(Stream source)
	{
		// The rewind lets later readers start at the beginning. The returned index is ignored by
		// its caller.
		Stream substream = new MemoryStream();
		SerializedHeader header;
		StreamConverter.ConvertStream(source, substream, true, out header);
		substream.Seek(0, SeekOrigin.Begin);
		fontStreams.Add(substream);
		return fontStreams.Count - 1;
	}

	/// <summary>
	/// Every glyph entry of existFont except the entry that is reference-equal to fqqo() must exist
	/// in newFont with the same symbol and an equal width at size. An empty map yields true.
	/// </summary>
	private static bool HasSameWidths(ItemSettings newFont, ItemSettings existFont, float size)
	{
		foreach (KeyValuePair<char, CodeRange> currentPair in existFont.GetGlyphs().fqqt())
		{
			if (ReferenceEquals(currentPair.Value, existFont.GetGlyphs().fqqo()))
				continue;

			CodeRange range = currentPair.Value;
			{
				char symb = range.GetSymbol();
				CodeRange newFontCmap = newFont.GetGlyphs().fqqq(symb);
				if (newFontCmap == null || newFontCmap.GetSymbol() != symb || newFontCmap.GetSymbol() != range.GetSymbol())
					return false;

				float newWidth = newFont.MeasureChar(symb, size);
				float existWidth = existFont.MeasureChar(symb, size);
				if (!newWidth.Equals(existWidth)) // need to touch widthes: don't use newFont
					return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Linear scan that returns the first registered font whose base name matches, whose flags
	/// match exactly or whose style equals the low four flag bits, and which has at least as many
	/// glyphs with equal widths.
	/// </summary>
	private ItemSettings FindLoadedFont(TextFont textFont, string name, FontStyleFlags flags)
	{
		FontStyleFlags newBaseFlags;
		foreach (ItemSettings font in fontLocations.Keys)
		{
			if (name != GetBaseName(font, out newBaseFlags))
				continue;

			if (newBaseFlags == flags || ((int)font.GetStyle() == ((int)flags & 0x0F))) // basic styles have same meanings
			{
				if (font.GetGlyphs().fqqm() >= textFont.GetFont().GetGlyphs().fqqm() &&
					HasSameWidths(font, textFont.GetFont(), textFont.GetSize()))
				{
					ItemSettings theFont = font;
					return theFont;
				}
			}
		}

		return (null);
	}

	/// <summary>Get font location by font name</summary>
	public string FindFamily(TextFont font, ref FontStyleFlags flags, string mode, ref float offset, float size)
	{
		// try to use the existing fonts
		FontStyleFlags baseFlags;
		string location;
		// combinedFlags describe the requested text; baseFlags describe the name markers plus the
		// caller's incoming flags.
		FontStyleFlags combinedFlags = (FontStyleFlags)(font.GetFlags() | (int)font.GetStyle());
		string baseName = GetBaseName(font.GetFont(), out baseFlags);
		baseFlags |= flags;

		// styleKey includes the combined flags, while usedKey uses only the FontStyle.
		string styleKey = font.GetFont().GetAuthor() + combinedFlags.ToString();
		string author = font.GetFont().GetAuthor();
		FontStyle style = font.GetStyle();
		string usedKey = author + style.ToString();
		TextFont spaceFont = null;
		// spaceFont is created early only in this mode; otherwise it stays null until the
		// installed-font attempt.
		if (mode == StringDecoder2.GetString(1580706615))
		{
			spaceFont = FontConfiguration.GetInstance().CreateFormat(baseName, font.GetSize(), (FontStyle)((int)baseFlags & 0x0F));
		}
		// Fast path: same author and combined flags equal to the baseFlags stored by the last
		// resolution.
		if (lastKey == font.GetFont().GetAuthor() && combinedFlags == currentFlags)
		{
			// text with different modifiers is placed in 1 subset - add other modifiers if they are absent
			flags = (FontStyleFlags)((int)combinedFlags | (usedStyleKeys.Contains(usedKey) ? (int)baseFlags : 0));
			// Outside the mode, offset -= offset zeroes it; for example, 5 becomes 0. The
			// subtraction also requires the installed font's name to equal baseName.
			offset -= (mode == StringDecoder2.GetString(1580706615) && spaceFont != null && spaceFont.GetFont().GetName() == baseName ?
				GetSpaceWidth(currentLocation + styleKey, font.GetSize(), spaceFont) : offset);
			return (currentLocation);
		}
		// A font resolved before reuses its location, and its flags come from the
		// per-location-and-style cache.
		if (fontMap.ContainsKey(font))
		{
			location = fontLocations[fontMap[font]];
			if (styleFlags.ContainsKey(location + styleKey))
			{
				flags = styleFlags[location + styleKey];
			}
			else
			{
				flags = (FontStyleFlags)((int)combinedFlags | (usedStyleKeys.Contains(usedKey) ? (int)baseFlags : 0));
				styleFlags[location + styleKey] = flags;
			}
			offset -= (mode == StringDecoder2.GetString(1580706615) ? GetSpaceWidth(location + styleKey, font.GetSize(), spaceFont) : offset);
			lastKey = font.GetFont().GetAuthor();
			currentLocation = location;
			currentFlags = baseFlags;
			return (location);
		}
		ItemSettings loadedFont;
		// A match is mapped to this TextFont so the next call takes the fontMap branch.
		loadedFont = FindLoadedFont(font, baseName, baseFlags);
		if (loadedFont != null)
		{
			location = fontLocations[loadedFont];
			flags = (FontStyleFlags)((int)combinedFlags | (usedStyleKeys.Contains(usedKey) ? (int)baseFlags : 0));
			offset -= (mode == StringDecoder2.GetString(1580706615) ? GetSpaceWidth(location + styleKey, font.GetSize(), spaceFont) : offset);
			fontMap[font] = loadedFont;
			styleFlags[location + styleKey] = flags;
			lastKey = font.GetFont().GetAuthor();
			currentLocation = location;
			currentFlags = baseFlags;
			return (location);
		}
		if (spaceFont == null)
		{
			// Uses the caller's size, not font.GetSize().
			spaceFont = FontConfiguration.GetInstance().CreateFormat(baseName, size, (FontStyle)((int)baseFlags & 0x0F));
		}

		// Accepts the installed font unless the base name equals one decoded name; its name must
		// equal baseName, it needs at least as many glyphs, and its widths must match.
		if (!baseName.ToLower().Equals(StringDecoder2.GetString(1580665779)) && spaceFont.GetFont().GetName() == baseName && spaceFont.GetFont().GetGlyphs().fqqm() >= font.GetFont().GetGlyphs().fqqm() &&
			HasSameWidths(spaceFont.GetFont(), font.GetFont(), size))
		{
			location = baseName;
			flags = combinedFlags | baseFlags;
			offset -= (mode == StringDecoder2.GetString(1580706615) ? GetSpaceWidth(location + styleKey, size, spaceFont) : offset);
			// Font is found, let's register it in font manager
			fontLocations[font.GetFont()] = location;
			fontMap[font] = font.GetFont();
			styleFlags[location + styleKey] = combinedFlags | baseFlags;
			usedStyleKeys.Add(usedKey);
			lastKey = font.GetFont().GetAuthor();
			currentLocation = location;
			currentFlags = baseFlags;
			return (location);
		}

		// Add new font
		Stream fontStream = font.GetFont().GetSession().__nca85de61dbd5f0b7cc04b3a5();
		try
		{
			string hashKey = ComputeHash(fontStream) + styleKey;
			bool stored = hashLocations.TryGetValue(hashKey, out location);
			if (!stored)
				AddStream(fontStream);
			flags = combinedFlags;
			offset = 0.0F;
			if (!stored)
			{
				location = font.GetFont().GetAuthor();
				familyNames.Add(location);
				hashLocations[hashKey] = location;
			}
			// Font is registered, can be re-used again
			fontLocations[font.GetFont()] = location;
			fontMap[font] = font.GetFont();
			styleFlags[location + styleKey] = combinedFlags;
		}
		finally
		{
			if (fontStream != null)
				fontStream.Dispose();
		}

		// Updates the one-entry cache so the next call with the same author and flags can take the
		// fast path.
		lastKey = font.GetFont().GetAuthor();
		currentLocation = location;
		currentFlags = baseFlags;

		return (location);
	}
}
