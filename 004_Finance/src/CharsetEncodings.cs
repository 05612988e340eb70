/*
 * Resolves character-set names to .NET Encoding objects. A fixed set of encodings is built once at
 * type initialization. Each goes through a helper that falls back to UTF-8 without a BOM when the
 * runtime cannot supply the name. CreateEncodingMap then registers many alias names against those
 * shared instances in a case-insensitive dictionary. ParseCharsetEncoding pulls a name out of
 * header-style text and returns null for unknown names, while GetEncodingByName returns UTF-8
 * instead, so callers choose between detecting and defaulting. All state is static and is not
 * reassigned after initialization.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class CharsetEncodings
{
	public CharsetEncodings()
	{
	}

	/// <summary>
	/// UTF-8 that emits no byte order mark. GetEncodingOrUtf8, GetEncodingOrFallback and
	/// GetEncodingByName return it on failure, so it must stay declared above every field that
	/// calls them. Static fields initialize in declaration order, and a later position would make
	/// those fallbacks null.
	/// </summary>
	public static readonly Encoding Utf8NoBom = new UTF8Encoding(false);

	/// <summary>
	/// UTF-16 big-endian without an emitted BOM. IsUnicodeEncoding matches this exact instance, so
	/// an equal encoding constructed elsewhere would not be recognized.
	/// </summary>
	public static readonly Encoding BigEndianUnicode = new UnicodeEncoding(true, false);

	/// <summary>
	/// Little-endian counterpart of BigEndianUnicode, likewise matched by reference in
	/// IsUnicodeEncoding and used as the value for two map keys.
	/// </summary>
	public static readonly Encoding LittleEndianUnicode = new UnicodeEncoding(false, false);

	/// <summary>
	/// Each CodePage field resolves one name through GetEncodingOrUtf8 during type initialization.
	/// A name the runtime does not support leaves that field as Utf8NoBom rather than failing, so
	/// several fields can end up holding the same UTF-8 instance.
	/// </summary>
	public static readonly Encoding CodePage01 = GetEncodingOrUtf8(StringTable2.fmp(1901464067));

	public static readonly Encoding CodePage02 = GetEncodingOrUtf8(StringTable2.fmp(1901464112));

	public static readonly Encoding CodePage03 = GetEncodingOrUtf8(StringTable2.fmp(1901464097));

	public static readonly Encoding CodePage04 = GetEncodingOrUtf8(StringTable2.fmp(1901464111));

	public static readonly Encoding CodePage05 = GetEncodingOrUtf8(StringTable2.fmp(1901464024));

	public static readonly Encoding CodePage06 = GetEncodingOrUtf8(StringTable2.fmp(1901464010));

	public static readonly Encoding CodePage07 = GetEncodingOrUtf8(StringTable2.fmp(1901464063));

	public static readonly Encoding CodePage08 = GetEncodingOrUtf8(StringTable2.fmp(1901463952));

	public static readonly Encoding CodePage09 = GetEncodingOrUtf8(StringTable2.fmp(1901463941));

	public static readonly Encoding CodePage10 = GetEncodingOrUtf8(StringTable2.fmp(1901463990));

	public static readonly Encoding CodePage11 = GetEncodingOrUtf8(StringTable2.fmp(1901463979));

	public static readonly Encoding CodePage12 = GetEncodingOrUtf8(StringTable2.fmp(1901463900));

	public static readonly Encoding CodePage13 = GetEncodingOrUtf8(StringTable2.fmp(1901463921));

	public static readonly Encoding CodePage14 = GetEncodingOrUtf8(StringTable2.fmp(1901463906));

	public static readonly Encoding CodePage15 = GetEncodingOrUtf8(StringTable2.fmp(1901463831));

	public static readonly Encoding CodePage16 = GetEncodingOrUtf8(StringTable2.fmp(1901463814));

	public static readonly Encoding CodePage17 = GetEncodingOrUtf8(StringTable2.fmp(1901463865));

	public static readonly Encoding CodePage18 = GetEncodingOrUtf8(StringTable2.fmp(1901463848));

	public static readonly Encoding CodePage19 = GetEncodingOrUtf8(StringTable2.fmp(1901463771));

	public static readonly Encoding CodePage20 = GetEncodingOrUtf8(StringTable2.fmp(1901463757));

	public static readonly Encoding CodePage21 = GetEncodingOrUtf8(StringTable2.fmp(1901463802));

	/// <summary>
	/// Declared after every encoding field on purpose: CreateEncodingMap reads Utf8NoBom, the
	/// Unicode fields and the CodePage fields. If moved above them, it would run while they are
	/// still null and store null values in the map.
	/// </summary>
	private static readonly Dictionary<string, Encoding> encodingMap = CreateEncodingMap();

	/// <summary>
	/// Reference comparison only: an encoding returns true only if it is one of the two UTF-16
	/// fields, for example after a lookup in the map. Null, or any other UnicodeEncoding instance,
	/// returns false.
	/// </summary>
	public static bool IsUnicodeEncoding(Encoding encoding)
	{
		return (object)encoding == BigEndianUnicode || (object)encoding == LittleEndianUnicode;
	}

	/// <summary>
	/// Finds a marker literal in value, skips spaces and an '=' and reads the name that follows,
	/// either quoted or up to whitespace or ';'. For text where the marker is followed by  = "abc";
	/// rest, charset becomes abc. A null value throws at value.Length. The match is
	/// case-insensitive, and the name after it is looked up in encodingMap.
	/// </summary>
	public static Encoding ParseCharsetEncoding(string value)
	{
		int position;
		string charset = string.Empty;
		position = 0;
		// Position jumps seven characters past the match start. The loop only tries start indices
		// up to Length minus eight, so the marker must be followed by at least one more character
		// to be found.
		for (int i = position; i < value.Length - 7; i++)
		{
			if (value.Substring(i).StartsWith(StringTable.Literal024, StringComparison.OrdinalIgnoreCase))
			{
				position = i + 7;
				break;
			}
		}
		// Position stays 0 when no marker was found, so parsing is skipped and charset keeps its
		// initial value.
		if (position > 0 && position < value.Length)
		{
			int index;
			// Stops one short of the end so position never passes the last character, which keeps
			// the value[position] read below in range.
			for (int j = position; j < value.Length - 1; j++)
			{
				if (!CharRules.IsWhitespace(value[j]))
				{
					break;
				}
				position++;
			}
			// A marker not followed by '=' is treated as a false match. The search restarts on the
			// rest of the text, which is strictly shorter because position is at least seven, so
			// the recursion ends.
			if (value[position] != '=')
			{
				return ParseCharsetEncoding(value.Substring(position));
			}
			position++;
			// Skips spaces after '='. Position may reach Length here, which the check below
			// handles by leaving charset unchanged.
			for (int k = position; k < value.Length; k++)
			{
				if (!CharRules.IsWhitespace(value[k]))
				{
					break;
				}
				position++;
			}
			if (position < value.Length)
			{
				int length;
				// For either quote character, the name runs to the next matching quote. If the
				// closing quote is missing, charset is left unchanged.
				if (value[position] == '"')
				{
					value = value.Substring(position + 1);
					int quoteEnd = value.IndexOf('"');
					if (quoteEnd != -1)
					{
						charset = value.Substring(0, quoteEnd);
					}
				}
				else if (value[position] == '\'')
				{
					value = value.Substring(position + 1);
					int apostropheEnd = value.IndexOf('\'');
					if (apostropheEnd != -1)
					{
						charset = value.Substring(0, apostropheEnd);
					}
				}
				else
				{
					// Unquoted names end at the first whitespace or ';'. For example, abc;x gives
					// abc, and a name at the very end of the text runs to the end.
					value = value.Substring(position);
					length = 0;
					for (index = 0; index < value.Length; index++)
					{
						if (CharRules.IsWhitespace(value[index]) || value[index] == ';')
						{
							break;
						}
						length++;
					}
					charset = value.Substring(0, length);
				}
			}
		}
		// Returns null for names not in the map, unlike GetEncodingByName, which would default to
		// UTF-8. This lets callers tell a recognized charset from a missing one.
		if (!HasEncoding(charset))
		{
			return null;
		}
		return GetEncodingByName(charset);
	}

	/// <summary>
	/// Uses the map's case-insensitive comparer. A null name makes Dictionary.ContainsKey throw
	/// ArgumentNullException.
	/// </summary>
	public static bool HasEncoding(string name)
	{
		return encodingMap.ContainsKey(name);
	}

	/// <summary>
	/// Null or unknown names return Utf8NoBom instead of throwing. Known names return the shared
	/// instance stored in the map, so repeated lookups of aliases give the same object.
	/// </summary>
	public static Encoding GetEncodingByName(string name)
	{
		Encoding encoding = null;
		if (name != null && encodingMap.TryGetValue(name, out encoding))
		{
			return encoding;
		}
		return Utf8NoBom;
	}

	/// <summary>
	/// Encoding.GetEncoding throws for names the runtime does not support. Catching every exception
	/// here means one unavailable code page cannot fail type initialization; it just becomes UTF-8.
	/// </summary>
	private static Encoding GetEncodingOrUtf8(string name)
	{
		try
		{
			return Encoding.GetEncoding(name);
		}
		catch (Exception)
		{
			return Utf8NoBom;
		}
	}

	/// <summary>
	/// Same as GetEncodingOrUtf8 but tries a caller-supplied encoding first on failure, falling
	/// back to Utf8NoBom only when that is null.
	/// </summary>
	private static Encoding GetEncodingOrFallback(string name, Encoding fallback)
	{
		try
		{
			return Encoding.GetEncoding(name);
		}
		catch (Exception)
		{
			if (fallback != null)
			{
				return fallback;
			}
			return Utf8NoBom;
		}
	}

	/// <summary>
	/// Builds the alias table with OrdinalIgnoreCase keys. Dictionary.Add throws on a key already
	/// present, including one differing only in case. Inside this static initializer that would
	/// surface as TypeInitializationException and make the whole class unusable, so any new alias
	/// must be unique.
	/// </summary>
	private static Dictionary<string, Encoding> CreateEncodingMap()
	{
		Dictionary<string, Encoding> dictionary = new Dictionary<string, Encoding>(StringComparer.OrdinalIgnoreCase);
		// Keys are grouped by target. Where a CodePage field was built from a given StringTable2
		// id, that same id also appears among the keys for it, so the field's own name finds its
		// instance.
		dictionary.Add(StringTable2.fmp(1901463697), Utf8NoBom);
		dictionary.Add(StringTable2.fmp(1901463689), Utf8NoBom);
		dictionary.Add(StringTable2.fmp(1901463733), Utf8NoBom);
		dictionary.Add(StringTable2.fmp(1901463742), BigEndianUnicode);
		dictionary.Add(StringTable2.fmp(1901463727), LittleEndianUnicode);
		dictionary.Add(StringTable2.fmp(1901463642), LittleEndianUnicode);
		dictionary.Add(StringTable2.fmp(1901463627), CodePage05);
		dictionary.Add(StringTable2.fmp(1901463673), CodePage05);
		dictionary.Add(StringTable2.fmp(1901463659), CodePage05);
		dictionary.Add(StringTable2.fmp(1901463578), CodePage05);
		dictionary.Add(StringTable2.fmp(1901463562), CodePage05);
		dictionary.Add(StringTable2.fmp(1901464024), CodePage05);
		dictionary.Add(StringTable2.fmp(1901463608), CodePage06);
		dictionary.Add(StringTable2.fmp(1901464010), CodePage06);
		dictionary.Add(StringTable2.fmp(1901463591), CodePage06);
		dictionary.Add(StringTable2.fmp(1901475796), CodePage07);
		dictionary.Add(StringTable2.fmp(1901464063), CodePage07);
		dictionary.Add(StringTable2.fmp(1901475779), CodePage07);
		dictionary.Add(StringTable2.fmp(1901475824), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475815), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475738), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475718), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475765), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475745), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475667), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475678), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475697), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475680), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475600), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475585), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475632), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475622), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475537), CodePage08);
		dictionary.Add(StringTable2.fmp(1901463757), CodePage08);
		dictionary.Add(StringTable2.fmp(1901463952), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475548), CodePage08);
		dictionary.Add(StringTable2.fmp(1901475533), CodePage09);
		dictionary.Add(StringTable2.fmp(1901463941), CodePage09);
		dictionary.Add(StringTable2.fmp(1901475576), CodePage09);
		dictionary.Add(StringTable2.fmp(1901475561), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475476), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475462), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475513), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475496), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475416), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475401), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475448), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475438), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475353), CodePage10);
		dictionary.Add(StringTable2.fmp(1901463990), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475332), CodePage10);
		dictionary.Add(StringTable2.fmp(1901475381), CodePage11);
		dictionary.Add(StringTable2.fmp(1901463979), CodePage11);
		dictionary.Add(StringTable2.fmp(1901475360), CodePage11);
		dictionary.Add(StringTable2.fmp(1901475281), CodePage12);
		dictionary.Add(StringTable2.fmp(1901463900), CodePage12);
		dictionary.Add(StringTable2.fmp(1901475292), CodePage12);
		dictionary.Add(StringTable2.fmp(1901475277), CodePage13);
		dictionary.Add(StringTable2.fmp(1901463921), CodePage13);
		dictionary.Add(StringTable2.fmp(1901475320), CodePage13);
		dictionary.Add(StringTable2.fmp(1901475305), CodePage14);
		dictionary.Add(StringTable2.fmp(1901463906), CodePage14);
		dictionary.Add(StringTable2.fmp(1901475220), CodePage14);
		// Encodings with no field are built once into a local and shared by every key in the
		// group, so all those aliases return the same instance.
		Encoding encoding1 = GetEncodingOrUtf8(StringTable2.fmp(1901475205));
		dictionary.Add(StringTable2.fmp(1901475253), encoding1);
		dictionary.Add(StringTable2.fmp(1901475239), encoding1);
		dictionary.Add(StringTable2.fmp(1901475205), encoding1);
		dictionary.Add(StringTable2.fmp(1901475153), encoding1);
		Encoding encoding2 = GetEncodingOrUtf8(StringTable2.fmp(1901475139));
		dictionary.Add(StringTable2.fmp(1901475139), encoding2);
		dictionary.Add(StringTable2.fmp(1901475190), encoding2);
		Encoding encoding3 = GetEncodingOrUtf8(StringTable2.fmp(1901475180));
		dictionary.Add(StringTable2.fmp(1901475096), encoding3);
		dictionary.Add(StringTable2.fmp(1901475180), encoding3);
		dictionary.Add(StringTable2.fmp(1901475074), encoding3);
		dictionary.Add(StringTable2.fmp(1901475123), encoding3);
		dictionary.Add(StringTable2.fmp(1901475134), CodePage15);
		dictionary.Add(StringTable2.fmp(1901463831), CodePage15);
		dictionary.Add(StringTable2.fmp(1901475024), CodePage15);
		dictionary.Add(StringTable2.fmp(1901475011), CodePage15);
		dictionary.Add(StringTable2.fmp(1901475059), CodePage15);
		dictionary.Add(StringTable2.fmp(1901475040), CodePage15);
		dictionary.Add(StringTable2.fmp(1901474963), CodePage15);
		dictionary.Add(StringTable2.fmp(1901474953), CodePage15);
		dictionary.Add(StringTable2.fmp(1901474992), CodePage15);
		dictionary.Add(StringTable2.fmp(1901475007), CodePage16);
		dictionary.Add(StringTable2.fmp(1901463814), CodePage16);
		dictionary.Add(StringTable2.fmp(1901474897), CodePage16);
		dictionary.Add(StringTable2.fmp(1901474880), CodePage16);
		dictionary.Add(StringTable2.fmp(1901474928), CodePage16);
		dictionary.Add(StringTable2.fmp(1901474913), CodePage16);
		dictionary.Add(StringTable2.fmp(1901474832), CodePage16);
		dictionary.Add(StringTable2.fmp(1901474822), CodePage16);
		dictionary.Add(StringTable2.fmp(1901474865), CodePage16);
		dictionary.Add(StringTable2.fmp(1901474876), CodePage17);
		dictionary.Add(StringTable2.fmp(1901463865), CodePage17);
		dictionary.Add(StringTable2.fmp(1901474862), CodePage17);
		dictionary.Add(StringTable2.fmp(1901474753), CodePage17);
		dictionary.Add(StringTable2.fmp(1901474801), CodePage17);
		dictionary.Add(StringTable2.fmp(1901474814), CodePage17);
		dictionary.Add(StringTable2.fmp(1901474705), CodePage17);
		dictionary.Add(StringTable2.fmp(1901474695), CodePage17);
		dictionary.Add(StringTable2.fmp(1901474702), CodePage17);
		dictionary.Add(StringTable2.fmp(1901474749), CodePage18);
		dictionary.Add(StringTable2.fmp(1901474644), CodePage18);
		dictionary.Add(StringTable2.fmp(1901463848), CodePage18);
		dictionary.Add(StringTable2.fmp(1901474629), CodePage18);
		dictionary.Add(StringTable2.fmp(1901474676), CodePage18);
		dictionary.Add(StringTable2.fmp(1901474660), CodePage18);
		dictionary.Add(StringTable2.fmp(1901474581), CodePage18);
		dictionary.Add(StringTable2.fmp(1901474564), CodePage18);
		Encoding encoding4 = GetEncodingOrUtf8(StringTable2.fmp(1901474618));
		dictionary.Add(StringTable2.fmp(1901474605), encoding4);
		dictionary.Add(StringTable2.fmp(1901474520), encoding4);
		dictionary.Add(StringTable2.fmp(1901474505), encoding4);
		dictionary.Add(StringTable2.fmp(1901474555), encoding4);
		dictionary.Add(StringTable2.fmp(1901474541), encoding4);
		dictionary.Add(StringTable2.fmp(1901474434), encoding4);
		dictionary.Add(StringTable2.fmp(1901474618), encoding4);
		dictionary.Add(StringTable2.fmp(1901474483), encoding4);
		dictionary.Add(StringTable2.fmp(1901474468), encoding4);
		dictionary.Add(StringTable2.fmp(1901474393), encoding4);
		dictionary.Add(StringTable2.fmp(1901474376), encoding4);
		dictionary.Add(StringTable2.fmp(1901474424), encoding4);
		dictionary.Add(StringTable2.fmp(1901474409), encoding4);
		dictionary.Add(StringTable2.fmp(1901474328), encoding4);
		Encoding encoding5 = GetEncodingOrUtf8(StringTable2.fmp(1901474318));
		dictionary.Add(StringTable2.fmp(1901474337), encoding5);
		dictionary.Add(StringTable2.fmp(1901474263), encoding5);
		dictionary.Add(StringTable2.fmp(1901474244), encoding5);
		dictionary.Add(StringTable2.fmp(1901474293), encoding5);
		dictionary.Add(StringTable2.fmp(1901474273), encoding5);
		dictionary.Add(StringTable2.fmp(1901474318), encoding5);
		dictionary.Add(StringTable2.fmp(1901474284), encoding5);
		dictionary.Add(StringTable2.fmp(1901474207), encoding5);
		dictionary.Add(StringTable2.fmp(1901474191), encoding5);
		dictionary.Add(StringTable2.fmp(1901474236), encoding5);
		dictionary.Add(StringTable2.fmp(1901474223), encoding5);
		dictionary.Add(StringTable2.fmp(1901474117), encoding5);
		Encoding encoding6 = GetEncodingOrUtf8(StringTable2.fmp(1901474166));
		dictionary.Add(StringTable2.fmp(1901474153), encoding6);
		dictionary.Add(StringTable2.fmp(1901474075), encoding6);
		dictionary.Add(StringTable2.fmp(1901474096), encoding6);
		dictionary.Add(StringTable2.fmp(1901474166), encoding6);
		dictionary.Add(StringTable2.fmp(1901474111), encoding6);
		dictionary.Add(StringTable2.fmp(1901474000), encoding6);
		dictionary.Add(StringTable2.fmp(1901473987), encoding6);
		dictionary.Add(StringTable2.fmp(1901474035), encoding6);
		dictionary.Add(StringTable2.fmp(1901474016), encoding6);
		dictionary.Add(StringTable2.fmp(1901473939), encoding6);
		dictionary.Add(StringTable2.fmp(1901473929), encoding6);
		Encoding encoding7 = GetEncodingOrUtf8(StringTable2.fmp(1901473972));
		dictionary.Add(StringTable2.fmp(1901473961), encoding7);
		dictionary.Add(StringTable2.fmp(1901473972), encoding7);
		dictionary.Add(StringTable2.fmp(1901473883), encoding7);
		Encoding encoding8 = GetEncodingOrUtf8(StringTable2.fmp(1901463771));
		dictionary.Add(StringTable2.fmp(1901463771), encoding8);
		dictionary.Add(StringTable2.fmp(1901473865), encoding8);
		dictionary.Add(StringTable2.fmp(1901473912), encoding8);
		Encoding encoding9 = GetEncodingOrUtf8(StringTable2.fmp(1901473896));
		dictionary.Add(StringTable2.fmp(1901473818), encoding9);
		dictionary.Add(StringTable2.fmp(1901473896), encoding9);
		dictionary.Add(StringTable2.fmp(1901473804), encoding9);
		dictionary.Add(StringTable2.fmp(1901473855), encoding9);
		dictionary.Add(StringTable2.fmp(1901473839), encoding9);
		dictionary.Add(StringTable2.fmp(1901477825), encoding9);
		Encoding encoding10 = GetEncodingOrUtf8(StringTable2.fmp(1901477832));
		dictionary.Add(StringTable2.fmp(1901477879), encoding10);
		dictionary.Add(StringTable2.fmp(1901477861), encoding10);
		dictionary.Add(StringTable2.fmp(1901477871), encoding10);
		dictionary.Add(StringTable2.fmp(1901477832), encoding10);
		dictionary.Add(StringTable2.fmp(1901477784), encoding10);
		// A single-key entry resolves its own name inline through GetEncodingOrUtf8.
		dictionary.Add(StringTable2.fmp(1901477767), GetEncodingOrUtf8(StringTable2.fmp(1901477767)));
		// Two-level fallback: the id used for CodePage03 is tried first, then a second name, and
		// only then UTF-8. CodePage03 itself falls straight to UTF-8, so when the first name is
		// unsupported, these keys and the CodePage03 keys can map to different encodings.
		Encoding encoding11 = GetEncodingOrFallback(StringTable2.fmp(1901464097), GetEncodingOrUtf8(StringTable2.fmp(1901477810)));
		dictionary.Add(StringTable2.fmp(1901477794), encoding11);
		dictionary.Add(StringTable2.fmp(1901477712), encoding11);
		dictionary.Add(StringTable2.fmp(1901477697), encoding11);
		dictionary.Add(StringTable2.fmp(1901477751), encoding11);
		dictionary.Add(StringTable2.fmp(1901477730), encoding11);
		dictionary.Add(StringTable2.fmp(1901477648), encoding11);
		dictionary.Add(StringTable2.fmp(1901477635), encoding11);
		dictionary.Add(StringTable2.fmp(1901477645), encoding11);
		dictionary.Add(StringTable2.fmp(1901477693), encoding11);
		dictionary.Add(StringTable2.fmp(1901477673), GetEncodingOrUtf8(StringTable2.fmp(1901477673)));
		dictionary.Add(StringTable2.fmp(1901477592), CodePage03);
		Encoding encoding12 = GetEncodingOrUtf8(StringTable2.fmp(1901477574));
		dictionary.Add(StringTable2.fmp(1901477574), encoding12);
		dictionary.Add(StringTable2.fmp(1901477622), encoding12);
		dictionary.Add(StringTable2.fmp(1901464111), CodePage04);
		dictionary.Add(StringTable2.fmp(1901477606), CodePage04);
		dictionary.Add(StringTable2.fmp(1901477529), CodePage04);
		dictionary.Add(StringTable2.fmp(1901477511), CodePage04);
		dictionary.Add(StringTable2.fmp(1901477554), CodePage04);
		Encoding encoding13 = GetEncodingOrUtf8(StringTable2.fmp(1901477539));
		dictionary.Add(StringTable2.fmp(1901477461), encoding13);
		dictionary.Add(StringTable2.fmp(1901477539), encoding13);
		Encoding encoding14 = GetEncodingOrUtf8(StringTable2.fmp(1901477447));
		dictionary.Add(StringTable2.fmp(1901477497), encoding14);
		dictionary.Add(StringTable2.fmp(1901477447), encoding14);
		Encoding encoding15 = GetEncodingOrUtf8(StringTable2.fmp(1901477483));
		dictionary.Add(StringTable2.fmp(1901477483), encoding15);
		dictionary.Add(StringTable2.fmp(1901477405), encoding15);
		dictionary.Add(StringTable2.fmp(1901477427), GetEncodingOrUtf8(StringTable2.fmp(1901477427)));
		Encoding encoding16 = GetEncodingOrUtf8(StringTable2.fmp(1901477411));
		dictionary.Add(StringTable2.fmp(1901477411), encoding16);
		return dictionary;
	}
}
