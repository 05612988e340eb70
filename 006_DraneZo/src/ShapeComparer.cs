/*
 * Decides whether two text rendering states would draw the same glyph outlines, returning Equal,
 * DifferentWidths or Different. CompareShapes rejects null, composite, non-descriptor and symbolic
 * states, then requires matching non-empty font names and equal character maps before handing over
 * to CompareTextShapes. That method checks encodings, ToUnicode maps and the embedded font
 * program, and checks widths last, so a width mismatch is reported apart from a shape mismatch.
 * The helpers share CheckNulls for their null rules, and most numeric values are compared within a
 * tolerance of 0.1.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Compares text rendering states and their fonts to decide whether glyph shapes can be treated as equal.
/// </summary>
internal static partial class ShapeComparer
{
	/// <summary>
	/// Every guard returns Different at the first failed test, so later tests can assume the
	/// earlier conditions hold.
	/// </summary>
	public static ShapeComparer.ComparisonResult CompareShapes(ITextRenderingState a, ITextRenderingState b)
	{
		if (a == null || b == null)
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		if (a is CompositeFontState || b is CompositeFontState)
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		if (!(a is FontDescriptorObject) || !(b is FontDescriptorObject))
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		if (a.IsSymbolic() || b.IsSymbolic())
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		// A missing or empty font name on either side counts as different, so two unnamed fonts
		// are never treated as equal.
		if (a.GetFontFile() == null || b.GetFontFile() == null || string.IsNullOrEmpty(a.GetFontFile().GetFontName()) || string.IsNullOrEmpty(b.GetFontFile().GetFontName()))
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		// string.Compare without options is case-sensitive and culture-sensitive, so names
		// differing only in case are different.
		if (string.Compare(a.GetFontFile().GetFontName(), b.GetFontFile().GetFontName()) != 0)
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		if (a.GetCharacterMap() == null || b.GetCharacterMap() == null)
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		if (!ShapeComparer.AreDescriptorsEqual(a.GetCharacterMap(), b.GetCharacterMap()))
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		// The casts cannot yield null here because the earlier check required both states to be
		// FontDescriptorObject.
		return ShapeComparer.CompareTextShapes(a as FontDescriptorObject, b as FontDescriptorObject);
	}

	public static ShapeComparer.ComparisonResult CompareTextShapes(FontDescriptorObject a, FontDescriptorObject b)
	{
		if (!ShapeComparer.AreEncodingsEqual(a, b))
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		if (!ShapeComparer.AreUnicodeMapsEqual(a, b))
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		if (!ShapeComparer.AreFontFilesEqual(a.GetFontProgram(), b.GetFontProgram()))
		{
			return ShapeComparer.ComparisonResult.Different;
		}
		// Widths are tested last, so DifferentWidths means that every other test passed.
		if (!ShapeComparer.AreWidthsEqual(a, b))
		{
			return ShapeComparer.ComparisonResult.DifferentWidths;
		}
		return ShapeComparer.ComparisonResult.Equal;
	}

	private static bool AreFontFilesEqual(FontFile3 a, FontFile3 b)
	{
		bool bothNull;
		// The non-short-circuit | makes sure CheckNulls runs and sets bothNull. The result is
		// false when exactly one program is missing and also when both are missing, so two absent
		// font programs never compare equal.
		if (!ShapeComparer.CheckNulls(a, b, out bothNull) | bothNull)
		{
			return false;
		}
		if (!a.GetFamilyName().Equals(b.GetFamilyName()))
		{
			return false;
		}
		if (a.GetFormat() != b.GetFormat())
		{
			return false;
		}
		if (!ShapeComparer.CheckNulls(a.GetTables(), b.GetTables(), out bothNull) | bothNull)
		{
			return false;
		}
		if (a.GetTables().Length != b.GetTables().Length)
		{
			return false;
		}
		// Tables are paired by index and compared byte by byte after ReadImageBytes, so the same
		// tables in a different order count as different.
		for (int i = 0; i < a.GetTables().Length; i++)
		{
			byte[] first = PdfUtilities.ReadImageBytes(a.GetTables()[i]);
			byte[] second = PdfUtilities.ReadImageBytes(b.GetTables()[i]);
			if (!ShapeComparer.CheckNulls(first, second, out bothNull) | bothNull)
			{
				return false;
			}
			if (first.Length != second.Length)
			{
				return false;
			}
			for (int j = 0; j < first.Length; j++)
			{
				if (first[j] != second[j])
				{
					return false;
				}
			}
		}
		return true;
	}

	private static bool AreUnicodeMapsEqual(ITextRenderingState a, ITextRenderingState b)
	{
		FontProgramHolder e1 = null;
		FontProgramHolder e2 = null;
		// Only a SimpleFontState can contribute a ToUnicode holder. Any other state is handled as
		// if it had none.
		if (a as SimpleFontState != null && ((SimpleFontState)a).GetToUnicode() != null)
		{
			e1 = ((SimpleFontState)a).GetToUnicode();
		}
		if (b as SimpleFontState != null && ((SimpleFontState)b).GetToUnicode() != null)
		{
			e2 = ((SimpleFontState)b).GetToUnicode();
		}
		bool bothNull;
		// When exactly one side has a map, the other side's encoding must produce the same Unicode
		// values. When both sides lack one they are equal, and when both have one the entries are
		// compared.
		if (!ShapeComparer.CheckNulls(e1, e2, out bothNull))
		{
			if (e1 != null)
			{
				return ShapeComparer.IsStandardMapping(b as GlyphRun2, e1);
			}
			return ShapeComparer.IsStandardMapping(a as GlyphRun2, e2);
		}
		else
		{
			return bothNull || ShapeComparer.AreMapEntriesEqual(e1, e2);
		}
	}

	private static bool IsStandardMapping(GlyphRun2 a, FontProgramHolder s)
	{
		if (a == null)
		{
			return false;
		}
		if (ShapeComparer.GetEncodingKind(a) != ElementKind7.Standard)
		{
			return false;
		}
		EncodingData encoding = a.GetTextSettings() as EncodingData;
		if (encoding == null || encoding.GetDifferences() == null)
		{
			return false;
		}
		// Each code in the map must map to exactly one value, and that value must equal the
		// Unicode of the glyph name the differences give for that code. For example, code 65
		// mapped to the list [65] passes only if the name at 65 resolves to 65, and a code mapped
		// to two values fails.
		foreach (uint code in ((IIdMap)s.GetCodeMap()).GetAllKeys())
		{
			List<int> list = s.GetCodeMap().GetCodes(code);
			if (list.Count != 1)
			{
				return false;
			}
			if (CharUtil.GetUnicode(encoding.GetDifferences().GetGlyphName((int)code)) != list[0])
			{
				return false;
			}
		}
		return true;
	}

	private static ElementKind7 GetEncodingKind(AnnotationItem a)
	{
		string name;
		IItemList3 differences;
		EncodingData.GetEncoding(a, out name, out differences);
		return MathHelper.ParseEncodingKind(name);
	}

	private static bool AreEncodingsEqual(FontDescriptorObject a, FontDescriptorObject b)
	{
		string name;
		IItemList3 differences;
		EncodingData.GetEncoding(a, out name, out differences);
		string name2;
		IItemList3 differences2;
		EncodingData.GetEncoding(b, out name2, out differences2);
		ElementKind7 kind = MathHelper.ParseEncodingKind(name);
		ElementKind7 kind2 = MathHelper.ParseEncodingKind(name2);
		// Comparing the encoding kind is enough only when neither side has differences. Otherwise
		// the glyphs for codes 0 to 255 are compared one by one.
		if (differences == null)
		{
			if (differences2 == null)
			{
				return kind == kind2;
			}
		}
		// Glyphs are fetched from each side's text settings for all 256 single-byte codes and must
		// match at every code.
		for (int i = 0; i < 256; i++)
		{
			if (!ShapeComparer.AreGlyphsEqual(a.GetTextSettings().GetGlyph(i), b.GetTextSettings().GetGlyph(i)))
			{
				return false;
			}
		}
		return true;
	}

	private static bool AreWidthsEqual(GlyphRun2 a, GlyphRun2 b)
	{
		// The first and last character codes must match exactly before any width is looked at.
		if (a.GetFirstChar() != b.GetFirstChar() || a.GetLastChar() != b.GetLastChar())
		{
			return false;
		}
		int count = a.GetWidths().Count;
		if (count != b.GetWidths().Count)
		{
			return false;
		}
		for (int i = 0; i < count; i++)
		{
			// A tolerance of 0.1 makes 500.0 and 500.08 equal, but 500.0 and 500.2 are different.
			if (!PdfUtilities.AreDoublesClose(a.GetWidths()[i].GetWidth().GetValue(), b.GetWidths()[i].GetWidth().GetValue(), 0.1))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Compares two character map nodes field by field. Double fields use the 0.1 tolerance,
	/// nullable numeric fields use AreUIntValuesEqual, and the weight and keys values are compared
	/// directly.
	/// </summary>
	private static bool AreDescriptorsEqual(IDomNode a, IDomNode b)
	{
		if (a.GetNamespace() != b.GetNamespace())
		{
			return false;
		}
		if (!PdfUtilities.AreDoublesClose(a.GetChildNodes().GetDouble(), b.GetChildNodes().GetDouble(), 0.1))
		{
			return false;
		}
		if (!PdfUtilities.AreDoublesClose(a.GetNamedItem().GetDouble(), b.GetNamedItem().GetDouble(), 0.1))
		{
			return false;
		}
		if (!ShapeComparer.AreRectanglesEqual(a.GetNodeValue(), b.GetNodeValue()))
		{
			return false;
		}
		if (a.GetWeight().GetInt() != b.GetWeight().GetInt())
		{
			return false;
		}
		if (!ShapeComparer.AreUIntValuesEqual(a.GetItemAt(), b.GetItemAt()))
		{
			return false;
		}
		if (!ShapeComparer.AreUIntValuesEqual(a.GetLength(), b.GetLength()))
		{
			return false;
		}
		if (!ShapeComparer.AreUIntValuesEqual(a.GetEntries(), b.GetEntries()))
		{
			return false;
		}
		if (a.GetKeys().GetUInt() != b.GetKeys().GetUInt())
		{
			return false;
		}
		if (!ShapeComparer.AreUIntValuesEqual(a.GetValues(), b.GetValues()))
		{
			return false;
		}
		return true;
	}

	private static bool AreRectanglesEqual(IRectangleNode a, IRectangleNode b)
	{
		// Each of the four values Cyan, Magenta, Yellow and Black must lie within 0.1 of its
		// counterpart.
		if (!PdfUtilities.AreDoublesClose(a.Cyan(), b.Cyan(), 0.1))
		{
			return false;
		}
		if (!PdfUtilities.AreDoublesClose(a.Magenta(), b.Magenta(), 0.1))
		{
			return false;
		}
		if (!PdfUtilities.AreDoublesClose(a.Yellow(), b.Yellow(), 0.1))
		{
			return false;
		}
		if (!PdfUtilities.AreDoublesClose(a.Black(), b.Black(), 0.1))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns true when both values are null or both are non-null, and bothAreNull tells these two
	/// cases apart. For example, (null, null) gives true with bothAreNull set to true, (x, null)
	/// gives false, and (x, y) gives true with bothAreNull set to false.
	/// </summary>
	private static bool CheckNulls(object a, object b, out bool bothAreNull)
	{
		if (a != null || b != null)
		{
			bothAreNull = false;
			return a != null && b != null;
		}
		bothAreNull = true;
		return true;
	}

	private static bool AreUIntValuesEqual(INumericValue a, INumericValue b)
	{
		bool bothNull;
		if (!ShapeComparer.CheckNulls(a, b, out bothNull))
		{
			return false;
		}
		if (bothNull)
		{
			return true;
		}
		return a.GetUInt() == b.GetUInt();
	}

	/// <summary>
	/// Follows the same null rule as AreUIntValuesEqual but compares the values as signed integers.
	/// </summary>
	private static bool AreIntValuesEqual(INumericValue a, INumericValue b)
	{
		bool bothNull;
		if (!ShapeComparer.CheckNulls(a, b, out bothNull))
		{
			return false;
		}
		if (bothNull)
		{
			return true;
		}
		return a.GetInt() == b.GetInt();
	}

	/// <summary>
	/// Two null values count as equal and one null as different. Otherwise the doubles must lie
	/// within 0.1 of each other.
	/// </summary>
	private static bool AreDoubleValuesEqual(INumericValue a, INumericValue b)
	{
		bool bothNull;
		if (!ShapeComparer.CheckNulls(a, b, out bothNull))
		{
			return false;
		}
		if (bothNull)
		{
			return true;
		}
		return PdfUtilities.AreDoublesClose(a.GetDouble(), b.GetDouble(), 0.1);
	}

	/// <summary>
	/// Glyphs are equal when both are null, when both are Version2 with equal values, or when both
	/// are GlyphName with equal names. Glyphs of mixed kinds are never equal.
	/// </summary>
	private static bool AreGlyphsEqual(Glyph a, Glyph b)
	{
		if (a == null && b == null)
		{
			return true;
		}
		if (a == null || b == null)
		{
			return false;
		}
		Version2 code = a as Version2;
		Version2 code2 = b as Version2;
		if (code != null && code2 != null)
		{
			return code.GetValue() == code2.GetValue();
		}
		GlyphName name;
		GlyphName name2;
		if ((name = (a as GlyphName)) != null && (name2 = (b as GlyphName)) != null)
		{
			return name.GetName().Equals(name2.GetName());
		}
		return false;
	}

	private static bool AreMapEntriesEqual(FontProgramHolder a, FontProgramHolder b)
	{
		ListWidthMap map = a.GetCodeMap() as ListWidthMap;
		ListWidthMap map2 = b.GetCodeMap() as ListWidthMap;
		// Equal key counts, together with every key of the first map being present in the second,
		// mean that the two key sets are identical.
		if (map.Entries.Keys.Count != map2.Entries.Keys.Count)
		{
			return false;
		}
		ListWidthMap.ListComparer comparer = new ListWidthMap.ListComparer();
		foreach (uint key in map.Entries.Keys)
		{
			if (!map2.Entries.ContainsKey(key))
			{
				return false;
			}
			List<int> list = map.Entries[key];
			List<int> list2 = map2.Entries[key];
			if (!comparer.Equals(list, list2))
			{
				return false;
			}
		}
		return true;
	}
}
