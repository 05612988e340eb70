/*
 * Indexes font faces by family and style name and resolves a requested name and FontStyle to one
 * face, whose font data is loaded on first use and kept on that face. The constructor fills the
 * index from the caller's sources and then from two embedded resources. RegisterSource reads item
 * records, splits each value into a family and a style string, and files a ModuleKey under the
 * family's entries at that style. GetFont goes through FindBestFace. That method tries FindFace
 * for an exact or near style in the named family, then the neighbouring families found by
 * FloorEntry and CeilingEntry, then a fallback family.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

/// <summary>
/// Two structures are shared by all members: families maps a family name to a NamedLookup whose
/// entries map style names to faces, and nameCache records every accepted record value.
/// </summary>
internal sealed class FontRegistry2 : FontRegistryBase
{
	internal FontRegistry2(StreamSource[] sources)
	{
		// Both collections must exist before LoadSources runs, because registration writes into
		// them.
		this.nameCache = new ConfigSection(true);
		this.families = new Dictionary2<string, NamedLookup>();
		this.LoadSources(sources);
		// The embedded fonts are registered after the caller's sources, through the same
		// RegisterSource path.
		this.LoadEmbeddedFont(string.Format(StringTable5.Lookup(-845029180), StringTable5.Lookup(-845029162)));
		this.LoadEmbeddedFont(string.Format(StringTable5.Lookup(-845029180), StringTable5.Lookup(-845029149)));
	}

	internal void LoadEmbeddedFont(string resourceName)
	{
		// The resource name is a fixed prefix plus the given name, looked up in the executing
		// assembly; the stream is read fully into a byte array so the source stays usable after
		// the using block disposes the stream.
		using (Stream stream = EmbeddedResourceLoader2.OpenEmbeddedResource(StringTable5.Lookup(-845029037) + resourceName, StringTable5.Lookup(-845043534), Assembly.GetExecutingAssembly()))
		{
			ByteArraySource source = new ByteArraySource(StreamCopier.ReadAllBytes(stream));
			this.RegisterSource(source);
		}
	}

	public override FontData2 GetFont(string fontMapName, FontStyle fontStyle, bool isStroke)
	{
		// If the name, the first fallback family and the second fallback family all resolve to
		// null, reading face.loader below throws NullReferenceException.
		ModuleKey face = this.FindBestFace(fontMapName, fontStyle);
		if (face == null)
		{
			face = this.FindBestFace(StringTable5.Lookup(-844735122), FontStyle.Regular);
		}
		if (face == null)
		{
			face = this.FindBestFace(StringTable5.Lookup(-845043359), FontStyle.Regular);
		}
		FontData2 fontAttributes = face.loader;
		FontData2 result;
		if (fontAttributes != null)
		{
			result = fontAttributes;
		}
		else
		{
			// Loading and storing the result on face.loader happen under syncRoot; later calls for
			// the same face return the stored object from the check above.
			lock (this.syncRoot)
			{
				fontAttributes = this.LoadFont(face.owner, face.location);
				// ComputeStyle returns Bold or Bold|Italic when the face's style key contains
				// BoldName and the request is neither Bold nor Bold|Italic; the bold flag is then
				// added to the loaded data.
				FontStyle fontStyle2 = FontRegistry2.ComputeStyle(face.key, fontStyle);
				bool flag3 = fontStyle2 == FontStyle.Bold || fontStyle2 == (FontStyle.Bold | FontStyle.Italic);
				if (flag3)
				{
					fontAttributes.SetStyle(fontAttributes.GetStyle() | FontStyle.Bold);
				}
				face.loader = fontAttributes;
				result = fontAttributes;
			}
		}
		return result;
	}

	/// <summary>
	/// Uses the same family name as the first fallback in GetFont.
	/// </summary>
	public override FontData2 GetDefaultFont(FontStyle fontStyle)
	{
		return this.GetFont(StringTable5.Lookup(-844735122), fontStyle, true);
	}

	/// <summary>
	/// Returns the font for the first family in the dictionary's enumeration order; with no
	/// families the loop never runs and null is returned.
	/// </summary>
	public override FontData2 GetFirstAvailableFont()
	{
		foreach (NamedLookup family in this.families.Values)
		{
			FontData2 font = this.GetFont(family.GetName(), FontStyle.Regular, true);
			if (font != null)
			{
				return font;
			}
		}
		return null;
	}

	protected override void RegisterSource(StreamSource source)
	{
		// A null result from ReadItems registers nothing.
		ItemRecord[] array = this.ReadItems(source);
		if (array != null)
		{
			foreach (ItemRecord item in array)
			{
				string text = item.GetKey();
				string text2 = item.GetValue();
				// A value with any character above U+00FF is skipped entirely, so it reaches
				// neither nameCache nor the families index.
				if (!FontRegistry2.HasNonLatinChars(text2))
				{
					this.nameCache.SetEntry(new TextSegment6(text2, true), new TextSegment6(text2, true));
					// When the value begins with the key, the remainder is the style: leading '-',
					// '.' and ' ' are trimmed and every space is removed, so key "Abc" with value
					// "Abc - X Y" gives remainder " - X Y", then "X Y", then style "XY".
					if (text2.StartsWith(text, StringComparison.Ordinal))
					{
						string text3 = text2.Substring(text.Length);
						if (text3.Length == 0)
						{
							text2 = string.Empty;
						}
						else
						{
							text3 = text3.TrimStart(new char[]
							{
								'-',
								'.',
								' '
							});
							int num = text3.IndexOf(' ');
							while (num >= 0)
							{
								string text4 = text3;
								text3 = text4.Substring(0, num) + text4.Substring(num + 1);
								num = text3.IndexOf(' ');
							}
							text2 = text3;
						}
					}
					else
					{
						text2 = string.Empty;
					}
					// An empty style means the value was only the key plus separators, or did not
					// begin with the key, so family and style are split out of the key itself.
					if (text2.Length == 0)
					{
						string[] array2 = FontRegistry2.SplitFamilyName(text);
						if (array2 != null)
						{
							text = array2[0];
							text2 = array2[1];
						}
					}
					// The untouched item value is passed as the file name, not the style text
					// derived from it.
					this.RegisterFace(text, item.GetValue(), text2, item.GetTarget());
				}
			}
		}
	}

	/// <summary>
	/// Builds a FontStyle from bit 1 (Bold) and bit 2 (Italic) for styles the face's style name
	/// carries but the request lacks; a request of Italic or Bold|Italic never gets bit 2.
	/// </summary>
	internal static FontStyle ComputeStyle(string styleName, FontStyle requestedStyle)
	{
		int num = 0;
		bool flag = styleName.Contains(StringTable5.Lookup(-844878981));
		if (flag)
		{
			switch (requestedStyle)
			{
			case FontStyle.Bold:
			case FontStyle.Bold | FontStyle.Italic:
				break;
			default:
				num++;
				break;
			}
		}
		// The check is true only when bold was counted and the name is longer than BoldName. Then
		// the first BoldName.Length characters are dropped and the rest is scored against
		// ItalicName, or against ObliqueName if that score is zero. Bit 2 is added at
		// MinimumMatchScore or more.
		bool flag2 = num == 1 && styleName.Length > StringTable5.Lookup(-844878981).Length;
		if (flag2)
		{
			styleName = styleName.Substring(StringTable5.Lookup(-844878981).Length);
			int num2 = FontRegistry2.CommonPrefixLength(StringTable5.Lookup(-844715348), styleName);
			bool flag3 = num2 == 0;
			if (flag3)
			{
				num2 = FontRegistry2.CommonPrefixLength(StringTable5.Lookup(-844784961), styleName);
			}
			bool flag4 = num2 >= FontRegistry2.MinimumMatchScore && requestedStyle != FontStyle.Italic && requestedStyle != (FontStyle.Bold | FontStyle.Italic);
			if (flag4)
			{
				num += 2;
			}
		}
		else
		{
			// Reached when bold was not counted or the name is no longer than BoldName; bit 2 then
			// needs ItalicName or ObliqueName anywhere in the name.
			bool flag5 = styleName.Contains(StringTable5.Lookup(-844715348)) || styleName.Contains(StringTable5.Lookup(-844784961));
			if (flag5)
			{
				bool flag6 = requestedStyle != FontStyle.Italic && requestedStyle != (FontStyle.Bold | FontStyle.Italic);
				if (flag6)
				{
					num += 2;
				}
			}
		}
		return (FontStyle)num;
	}

	/// <summary>
	/// A bold match takes precedence over an italic match; regular and normal positions are tried
	/// only when neither is found, and null is returned when no marker is found at all.
	/// </summary>
	internal static string[] SplitFamilyName(string fontName)
	{
		int num = FontRegistry2.FindBoldIndex(fontName);
		int num2 = FontRegistry2.FindItalicIndex(fontName);
		bool flag = num > -1 || num2 > -1;
		string[] result;
		if (flag)
		{
			bool flag2 = num > -1;
			if (flag2)
			{
				result = FontRegistry2.SplitAtIndex(fontName, num);
			}
			else
			{
				bool flag3 = num2 > -1;
				if (flag3)
				{
					result = FontRegistry2.SplitAtIndex(fontName, num2);
				}
				else
				{
					result = null;
				}
			}
		}
		else
		{
			int num3 = FontRegistry2.FindRegularIndex(fontName);
			bool flag4 = num3 > -1;
			if (flag4)
			{
				result = FontRegistry2.SplitAtIndex(fontName, num3);
			}
			else
			{
				result = null;
			}
		}
		return result;
	}

	/// <summary>
	/// Walks backwards from just before index. Letters directly before the style word are passed
	/// over until a non-letter is seen, and the first letter before that non-letter ends the
	/// family. For "Abc-Xyz" at 4 this gives ["Abc", "Xyz"]; for "AbcXyz" at 3 it gives ["Abc",
	/// "Xyz"]. At index 0 the family is "" and the style is the whole name.
	/// </summary>
	internal static string[] SplitAtIndex(string fontName, int index)
	{
		int num = index - 1;
		bool flag = false;
		for (int i = num; i > -1; i--)
		{
			bool flag2 = char.IsLetter(fontName[i]);
			if (flag2)
			{
				bool flag3 = !flag;
				if (flag3)
				{
					continue;
				}
				num = i;
				break;
			}
			flag = true;
		}
		string item = fontName.Substring(0, num + 1);
		// After a separator, num + 2 skips exactly one separator character; a second separator stays
		// at the front of the style part.
		string text = fontName.Substring(flag ? num + 2 : num + 1).Replace(StringTable5.Lookup(-844756260), string.Empty);
		// When the style ends with this suffix, its last two characters are cut.
		bool flag4 = text.EndsWith(StringTable5.Lookup(-845029009));
		if (flag4)
		{
			text = text.Substring(0, text.Length - 2);
		}
		return new string[]
		{
			item,
			text
		};
	}

	/// <summary>
	/// Returns the ordinal position of BoldName, otherwise that of a second marker, or -1 when
	/// neither occurs.
	/// </summary>
	internal static int FindBoldIndex(string fontName)
	{
		bool flag = fontName.Contains(StringTable5.Lookup(-844878981));
		int result;
		if (flag)
		{
			result = fontName.IndexOf(StringTable5.Lookup(-844878981), StringComparison.Ordinal);
		}
		else
		{
			result = fontName.IndexOf(StringTable5.Lookup(-844748619), StringComparison.Ordinal);
		}
		return result;
	}

	internal static int FindItalicIndex(string fontName)
	{
		// ItalicName or its alternate marker is tried first; only when that gives -1 are
		// ObliqueName and its alternate tried.
		int num = fontName.Contains(StringTable5.Lookup(-844715348)) ? fontName.IndexOf(StringTable5.Lookup(-844715348), StringComparison.Ordinal) : fontName.IndexOf(StringTable5.Lookup(-845029002), StringComparison.Ordinal);
		bool flag = num == -1;
		if (flag)
		{
			num = (fontName.Contains(StringTable5.Lookup(-844784961)) ? fontName.IndexOf(StringTable5.Lookup(-844784961), StringComparison.Ordinal) : fontName.IndexOf(StringTable5.Lookup(-844711875), StringComparison.Ordinal));
		}
		return num;
	}

	internal static int FindRegularIndex(string fontName)
	{
		// Same pattern as FindItalicIndex, with RegularName and its alternate first, then
		// NormalName and its alternate.
		int num = fontName.Contains(FontRegistry2.RegularName) ? fontName.IndexOf(FontRegistry2.RegularName, StringComparison.Ordinal) : fontName.IndexOf(StringTable5.Lookup(-845029000), StringComparison.Ordinal);
		bool flag = num == -1;
		if (flag)
		{
			num = (fontName.Contains(FontRegistry2.NormalName) ? fontName.IndexOf(FontRegistry2.NormalName, StringComparison.Ordinal) : fontName.IndexOf(StringTable5.Lookup(-845029110), StringComparison.Ordinal));
		}
		return num;
	}

	/// <summary>
	/// Returns the live collection held by the registry, so changes made through it affect later
	/// lookups.
	/// </summary>
	public ConfigSection NameCache()
	{
		return this.nameCache;
	}

	internal Dictionary2<string, NamedLookup> Families()
	{
		return this.families;
	}

	/// <summary>
	/// Only the first dash-separated style part is used as the style key, and further parts are
	/// ignored. A name with no recognised style marker is filed under the empty style key, and the
	/// full name is stored as the file.
	/// </summary>
	public void RegisterFace(string fontName, StreamSource source)
	{
		string[] array = FontRegistry2.SplitFaceKey(fontName);
		NamedLookup family = null;
		bool flag = this.families.ContainsKey(array[0]);
		if (flag)
		{
			family = this.families[array[0]];
		}
		else
		{
			family = new NamedLookup(array[0]);
			this.families[array[0]] = family;
		}
		bool flag2 = array.Length == 1;
		if (flag2)
		{
			family.GetEntries()[string.Empty] = new ModuleKey(array[0], fontName, string.Empty, source);
		}
		else
		{
			family.GetEntries()[array[1]] = new ModuleKey(array[0], fontName, array[1], source);
		}
	}

	public void RegisterFace(string fontFamily, string fontFile, string fontTypeName, StreamSource source)
	{
		NamedLookup family = null;
		bool flag = this.families.ContainsKey(fontFamily);
		if (flag)
		{
			family = this.families[fontFamily];
		}
		else
		{
			family = new NamedLookup(fontFamily);
			this.families[fontFamily] = family;
		}
		// Entries are keyed by style name, so registering the same family and style again assigns
		// the new face to the existing key.
		family.GetEntries()[fontTypeName] = new ModuleKey(fontFamily, fontFile, fontTypeName, source);
	}

	/// <summary>
	/// A style part "X-Y" gives [family, "X", "Y"], with empty pieces dropped; a style that splits
	/// into nothing leaves just [family], and a name with no marker is returned whole as a single
	/// element.
	/// </summary>
	internal static string[] SplitFaceKey(string fontName)
	{
		string[] array = FontRegistry2.SplitFamilyName(fontName);
		bool flag = array != null;
		string[] result;
		if (flag)
		{
			string[] array2 = array[1].Split(new char[]
			{
				'-'
			}, StringSplitOptions.RemoveEmptyEntries);
			string[] array3 = new string[array2.Length + 1];
			array3[0] = array[0];
			for (int i = 0; i < array2.Length; i++)
			{
				array3[i + 1] = array2[i];
			}
			result = array3;
		}
		else
		{
			result = new string[]
			{
				fontName
			};
		}
		return result;
	}

	internal static string[] SplitTrailingDigits(string[] parts)
	{
		string[] result = parts;
		bool flag = parts.Length == 1;
		if (flag)
		{
			// Only a one-element array is split, and only when the italic position is greater than
			// 1; a match at position 0 or 1 leaves the input unchanged.
			int num = FontRegistry2.FindItalicIndex(parts[0]);
			bool flag2 = num > 1;
			if (flag2)
			{
				result = new string[]
				{
					parts[0].Substring(0, num),
					parts[0].Substring(num)
				};
			}
		}
		return result;
	}

	/// <summary>
	/// Unlike FindFace, which uses GetOrNull, this reads the families indexer directly.
	/// </summary>
	internal NamedLookup FindFamily(string familyName)
	{
		return this.families[familyName];
	}

	public ModuleKey FindFace(string fontName, FontStyle fontStyle)
	{
		string[] array = FontRegistry2.SplitFaceKey(fontName);
		// Two family names are rewritten to other names before lookup.
		bool flag = array[0].Equals(StringTable5.Lookup(-844769507));
		if (flag)
		{
			array[0] = StringTable5.Lookup(-844734803);
		}
		else
		{
			bool flag2 = array[0].Equals(StringTable5.Lookup(-844715714));
			if (flag2)
			{
				array[0] = StringTable5.Lookup(-845029090);
			}
		}
		NamedLookup family = this.families.GetOrNull(array[0]);
		bool flag3 = family == null;
		if (flag3)
		{
			// An unknown family yields null, except for one name that falls back to the same
			// family GetDefaultFont uses.
			bool flag4 = array[0].Equals(StringTable5.Lookup(-845029078));
			if (!flag4)
			{
				return null;
			}
			family = this.families.GetOrNull(StringTable5.Lookup(-844735122));
			bool flag5 = family == null;
			if (flag5)
			{
				return null;
			}
		}
		string text = string.Empty;
		// The style key stays empty only for a name without a style part and a Regular request; a
		// non-Regular request overrides any style in the name.
		bool flag6 = array.Length != 1 || fontStyle != FontStyle.Regular;
		if (flag6)
		{
			bool flag7 = fontStyle != FontStyle.Regular;
			if (flag7)
			{
				// FontStyle is a flags enum, so Bold|Italic formats as "Bold, Italic" before the
				// replacement.
				text = fontStyle.ToString().Replace(StringTable5.Lookup(-844758424), string.Empty);
			}
			else
			{
				text = array[1];
			}
		}
		ModuleKey face = family.GetEntries().GetOrNull(text);
		bool flag8 = face != null;
		ModuleKey result;
		if (flag8)
		{
			result = face;
		}
		else
		{
			// Italic and oblique stand in for each other when the exact key is missing.
			bool flag9 = text.Equals(StringTable5.Lookup(-844715348));
			if (flag9)
			{
				face = family.GetEntries().GetOrNull(StringTable5.Lookup(-844784961));
				bool flag10 = face != null;
				if (flag10)
				{
					return face;
				}
			}
			else
			{
				bool flag11 = text.Equals(StringTable5.Lookup(-844784961));
				if (flag11)
				{
					face = family.GetEntries().GetOrNull(StringTable5.Lookup(-844715348));
					bool flag12 = face != null;
					if (flag12)
					{
						return face;
					}
				}
			}
			// When no face matches by style name, the closer of the floor and ceiling keys is
			// taken by positional match count, with ties going to the ceiling when one exists.
			face = this.FindFaceByStyle(family.entries, text);
			bool flag13 = face == null;
			if (flag13)
			{
				int num = 0;
				int num2 = 0;
				KeyValuePair<string, ModuleKey> keyValuePair = family.GetEntries().FloorEntry(text);
				ModuleKey lowerFace = keyValuePair.Value;
				keyValuePair = family.GetEntries().CeilingEntry(text);
				ModuleKey upperFace = keyValuePair.Value;
				bool flag14 = lowerFace != null;
				if (flag14)
				{
					// CommonPrefixLength counts matching positions, not a true prefix: "abcd"
					// against "abxd" scores 3.
					num = FontRegistry2.CommonPrefixLength(text, lowerFace.key);
				}
				bool flag15 = upperFace != null;
				if (flag15)
				{
					num2 = FontRegistry2.CommonPrefixLength(text, upperFace.key);
				}
				// With text "abcd", floor key "abxd" (3) and ceiling key "abzz" (2), the floor
				// face wins; when both neighbours are null the result is null.
				face = ((num2 < num || upperFace == null) ? lowerFace : upperFace);
			}
			result = face;
		}
		return result;
	}

	/// <summary>
	/// Returns the first key in enumeration order that contains styleName and no StyleNames entry
	/// other than styleName itself. An empty styleName is contained in every key, so the first key
	/// free of all style names is chosen.
	/// </summary>
	private ModuleKey FindFaceByStyle(Dictionary2<string, ModuleKey> faces, string styleName)
	{
		ModuleKey result = null;
		foreach (string text in faces.Keys)
		{
			bool flag = !text.Contains(styleName);
			if (!flag)
			{
				bool flag2 = true;
				string[] array = FontRegistry2.StyleNames;
				for (int i = 0; i < array.Length; i++)
				{
					string text2 = array[i];
					bool flag3 = !text2.Equals(styleName) && text.Contains(text2);
					if (flag3)
					{
						flag2 = false;
						break;
					}
				}
				bool flag4 = flag2;
				if (flag4)
				{
					result = faces.GetOrNull(text);
					break;
				}
			}
		}
		return result;
	}

	public ModuleKey FindFaceBelow(string fontName, FontStyle fontStyle)
	{
		string[] array = FontRegistry2.SplitFaceKey(fontName);
		// Null is returned when FloorEntry finds no family key for the family part.
		KeyValuePair<string, NamedLookup> keyValuePair = this.families.FloorEntry(array[0]);
		bool flag = keyValuePair.Key == null;
		ModuleKey result;
		if (flag)
		{
			result = null;
		}
		else
		{
			keyValuePair = this.families.FloorEntry(array[0]);
			NamedLookup value = keyValuePair.Value;
			result = this.SelectStyle(array, value, fontStyle);
		}
		return result;
	}

	public ModuleKey FindFaceAbove(string fontName, FontStyle fontStyle)
	{
		string[] array = FontRegistry2.SplitFaceKey(fontName);
		// Null is returned when CeilingEntry finds no family key for the family part.
		KeyValuePair<string, NamedLookup> keyValuePair = this.families.CeilingEntry(array[0]);
		bool flag = keyValuePair.Key == null;
		ModuleKey result;
		if (flag)
		{
			result = null;
		}
		else
		{
			keyValuePair = this.families.CeilingEntry(array[0]);
			NamedLookup value = keyValuePair.Value;
			result = this.SelectStyle(array, value, fontStyle);
		}
		return result;
	}

	/// <summary>
	/// A Regular request with no known style part in the name only accepts the family's empty-style
	/// entry, otherwise null. Any other case uses the name's style part if present, else the enum
	/// text. It then tries the exact key, the floor key, the ceiling key and finally the
	/// empty-style key.
	/// </summary>
	private ModuleKey SelectStyle(string[] parts, NamedLookup family, FontStyle fontStyle)
	{
		bool flag = parts.Length != 1 && this.IsKnownStyle(parts[1]);
		if (!flag)
		{
			bool flag2 = fontStyle == FontStyle.Regular;
			if (flag2)
			{
				bool flag3 = family.GetEntries().ContainsKey(string.Empty);
				if (flag3)
				{
					return family.GetEntries()[string.Empty];
				}
				return null;
			}
		}
		// As in FindFace, the separator is removed from the enum text.
		string text = fontStyle.ToString().Replace(StringTable5.Lookup(-844758424), string.Empty);
		bool flag4 = parts.Length > 1;
		if (flag4)
		{
			text = parts[1];
		}
		bool flag5 = family.GetEntries().ContainsKey(text);
		ModuleKey result;
		if (flag5)
		{
			result = family.GetEntries()[text];
		}
		else
		{
			KeyValuePair<string, ModuleKey> keyValuePair = family.GetEntries().FloorEntry(text);
			bool flag6 = keyValuePair.Key != null;
			if (flag6)
			{
				result = keyValuePair.Value;
			}
			else
			{
				keyValuePair = family.GetEntries().CeilingEntry(text);
				bool flag7 = keyValuePair.Key != null;
				if (flag7)
				{
					result = keyValuePair.Value;
				}
				else
				{
					result = family.GetEntries()[string.Empty];
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Uses case-sensitive string equality against every StyleNames entry.
	/// </summary>
	private bool IsKnownStyle(string styleName)
	{
		string[] array = FontRegistry2.StyleNames;
		for (int i = 0; i < array.Length; i++)
		{
			string text = array[i];
			bool flag = text.Equals(styleName);
			if (flag)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Neighbours are scored against the full requested name using each face's name field. If both
	/// score below 4, the fallback family is tried with the requested style; otherwise the higher
	/// score wins and a tie goes to the upper face.
	/// </summary>
	public ModuleKey FindBestFace(string fontName, FontStyle fontStyle)
	{
		ModuleKey face = this.FindFace(fontName, fontStyle);
		bool flag = face == null;
		if (flag)
		{
			ModuleKey lowerFace = this.FindFaceBelow(fontName, fontStyle);
			ModuleKey upperFace = this.FindFaceAbove(fontName, fontStyle);
			int num = 0;
			int num2 = 0;
			bool flag2 = lowerFace != null;
			if (flag2)
			{
				num = FontRegistry2.CommonPrefixLength(fontName, lowerFace.name);
			}
			bool flag3 = upperFace != null;
			if (flag3)
			{
				num2 = FontRegistry2.CommonPrefixLength(fontName, upperFace.name);
			}
			bool flag4 = num < 4 && num2 < 4;
			if (flag4)
			{
				face = this.FindFace(StringTable5.Lookup(-844735122), fontStyle);
			}
			else
			{
				face = ((num2 < num) ? lowerFace : upperFace);
			}
		}
		return face;
	}

	/// <summary>
	/// Positions beyond the shorter string are not counted, so the result never exceeds the shorter
	/// length; two empty strings give 0.
	/// </summary>
	internal static int CommonPrefixLength(string first, string second)
	{
		int num = 0;
		for (int i = 0; i < first.Length; i++)
		{
			bool flag = i < second.Length;
			if (flag)
			{
				bool flag2 = first[i] == second[i];
				if (flag2)
				{
					num++;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Characters above U+00FF, outside the Latin-1 range, make the text count as non-Latin.
	/// </summary>
	private static bool HasNonLatinChars(string text)
	{
		foreach (char c in text.ToCharArray())
		{
			bool flag = c > 'ÿ';
			if (flag)
			{
				return true;
			}
		}
		return false;
	}

	private static readonly string RegularName = StringTable5.Lookup(-844885327);

	private static readonly string NormalName = StringTable5.Lookup(-845029243);

	private static readonly string BoldName = StringTable5.Lookup(-844878981);

	private static readonly string ItalicName = StringTable5.Lookup(-844715348);

	private static readonly string ObliqueName = StringTable5.Lookup(-844784961);

	/// <summary>
	/// Static initialisers run in textual order, so the named style fields must stay declared above
	/// this array or it would capture nulls; FindFaceByStyle and IsKnownStyle both scan the whole
	/// list, so entry order does not change their results.
	/// </summary>
	private static readonly string[] StyleNames = new string[]
	{
		FontRegistry2.RegularName,
		FontRegistry2.NormalName,
		StringTable5.Lookup(-844879083),
		FontRegistry2.BoldName,
		StringTable5.Lookup(-844878985),
		StringTable5.Lookup(-844731510),
		StringTable5.Lookup(-845029239),
		FontRegistry2.ItalicName,
		FontRegistry2.ObliqueName,
		StringTable5.Lookup(-844783088),
		StringTable5.Lookup(-845029221),
		StringTable5.Lookup(-845029206),
		StringTable5.Lookup(-844783190),
		StringTable5.Lookup(-845029189),
		StringTable5.Lookup(-845029041)
	};

	/// <summary>
	/// Public and mutable; ComputeStyle reads it on every call, so changing it alters which names
	/// add the italic bit.
	/// </summary>
	public static int MinimumMatchScore = 3;

	internal bool IsLoaded;

	internal IList<Exception> LoadErrors;

	private Dictionary2<string, NamedLookup> families;

	internal ConfigSection nameCache;
}
