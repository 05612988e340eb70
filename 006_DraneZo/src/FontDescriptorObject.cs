/*
 * Builds a font's dictionary from fixed entries, a size value, an encoding name, a metrics node
 * and a width table for codes 0 to 255. The Absorbance overloads and Intersect measure text by
 * summing per-character widths. They look first in the stored width list, indexed from the first
 * character, then fall back to glyph metrics through the font's cmap, and in places to a single
 * default width from the character map. ScaleValue and CorrectionFactor derive size-dependent
 * values and fall back to font header values when the result is near zero. The descriptor must be
 * set before FillSpectrum runs.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class FontDescriptorObject : GlyphRun2, ILineIntersector
{
	internal FontDescriptorObject(IFlowNode source) : base(source)
	{
		Initialize();
	}

	internal FontDescriptorObject(INodeContainer document, string fontPath) : base(PdfObjectFactory.CreateDictionary(document, document.GetStyle().GetOwner(), 0))
	{
		IDomNode fontMetrics = null;
		// Only two extensions are accepted, compared after lowercasing; any other throws
		// NotSupportedException before any entry is added.
		string extension = Path.GetExtension(fontPath).ToLower();
		if (extension == StringTable5.Lookup(-844748759))
		{
			fontMetrics = PdfObjectFactory.CreateMeasureDevice(this, fontPath);
			SetFontDescriptor(PdfObjectFactory.CreateFont(fontPath));
		}
		else if (extension == StringTable5.Lookup(-844220853))
		{
			// The second accepted extension uses the overloads that take an extra 0 argument, for
			// both the metrics node and the descriptor.
			fontMetrics = PdfObjectFactory.CreateMeasureDeviceTTF(this, fontPath, 0);
			SetFontDescriptor(PdfObjectFactory.CreateFontTTF(fontPath, 0));
		}
		else
		{
			throw new NotSupportedException();
		}
		SetResources(PdfObjectFactory.CreateResources(document, default(bool?)));
		GetFontDictionary().Add(StringTable5.Lookup(-844737472), (PdfObject)PdfObjectFactory.CreateValue(StringTable5.Lookup(-844735422)));
		GetFontDictionary().Add(StringTable5.Lookup(-845039016), (PdfObject)PdfObjectFactory.CreateValue(StringTable5.Lookup(-844715431)));
		// When the descriptor is a FontFile2, the size value comes from it; otherwise the metrics
		// node's last child is used.
		FontFile2 f = GetFontDescriptor() as FontFile2;
		if (f != null)
			GetFontDictionary().Add(StringTable5.Lookup(-845039071), (PdfObject)PdfObjectFactory.CreateValue(f.GetSize().GetValue()));
		else
			GetFontDictionary().Add(StringTable5.Lookup(-845039071), (PdfObject)fontMetrics.GetLastChild());
		GetFontDictionary().Add(StringTable5.Lookup(-844877449), (PdfObject)PdfObjectFactory.CreateValue(FontFileHelper.GetEncodingName(ElementKind7.WinAnsi)));
		GetFontDictionary().Add(StringTable5.Lookup(-845038900), (PdfObject)fontMetrics);
		// These two calls run before FillSpectrum, which reads the text settings and the
		// descriptor set above.
		ReverseString(false);
		SwapFontSpaceToEncoded(false);
		FillSpectrum(GetFontDescriptor(), 0, 255);
	}

	internal FontDescriptorObject(INodeContainer document, FontFile2 font) : base(PdfObjectFactory.CreateDictionary(document, document.GetStyle().GetOwner(), 0))
	{
		SetResources(PdfObjectFactory.CreateResources(document, default(bool?)));
		GetFontDictionary().Add(StringTable5.Lookup(-844737472), (PdfObject)PdfObjectFactory.CreateValue(StringTable5.Lookup(-844735422)));
		GetFontDictionary().Add(StringTable5.Lookup(-845039016), (PdfObject)PdfObjectFactory.CreateValue(StringTable5.Lookup(-844715431)));

		// The metrics node is built from the font before the descriptor is set. When font is null,
		// the size entry comes from the metrics node's last child.
		IDomNode INVALfontMetrics = PdfObjectFactory.CreateMeasureDevice(font, this);
		SetFontDescriptor(font);

		if (font != null)
			GetFontDictionary().Add(StringTable5.Lookup(-845039071), (PdfObject)PdfObjectFactory.CreateValue(font.GetSize().GetValue()));
		else
			GetFontDictionary().Add(StringTable5.Lookup(-845039071), (PdfObject)INVALfontMetrics.GetLastChild());

		GetFontDictionary().Add(StringTable5.Lookup(-844877449), (PdfObject)PdfObjectFactory.CreateValue(FontFileHelper.GetEncodingName(ElementKind7.WinAnsi)));
		GetFontDictionary().Add(StringTable5.Lookup(-845038900), (PdfObject)INVALfontMetrics);
		ReverseString(false);
		SwapFontSpaceToEncoded(false);
		FillSpectrum(GetFontDescriptor(), 0, 255);
	}

	/// <summary>
	/// Builds one width per code from firstChar to lastChar inclusive, so 0 to 255 gives 256
	/// entries. Each code is read from the text scanner at loop position i, and its glyph width is
	/// converted to thousandths of an em. The first char, the last char and the width array then go
	/// into the dictionary, with the array wrapped in a new dictionary.
	/// </summary>
	internal void FillSpectrum(IFontDescriptor font, int firstChar, int lastChar)
	{
		ITextScanner scanner = GetTextSettings();
		int count = lastChar - firstChar + 1;
		double[] glyphs = new double[count];
		for (int i = 0; i < count; i++)
		{
			int code = scanner.PeekChar(i, false);
			Glyph glyph = font != null ? font.GetEncoding().GetGlyph((ushort)code) : null;
			// A code whose glyph the encoding cannot find gets a fixed width of 700.
			if ((object)glyph != null)
				glyphs[i] = font.AsHost().GetGlyphMetrics(glyph).GetWidth() / font.GetFormat().GetUnitsPerEm() * 1000d;
			else
				glyphs[i] = 700d;
		}
		GetFontDictionary().Add(StringTable5.Lookup(-845038998), (PdfObject)PdfObjectFactory.CreateNumber(firstChar));
		GetFontDictionary().Add(StringTable5.Lookup(-845038982), (PdfObject)PdfObjectFactory.CreateNumber(lastChar));
		GetFontDictionary().Add(StringTable5.Lookup(-845039093), (PdfObject)PdfObjectFactory.CreateDictionary(this, GetStyle().GetOwner(), 0, (PdfObject)PdfObjectFactory.CreateArrayNumbers(this, glyphs)));
	}

	public override double Absorbance(string text, double fontSize)
	{
		// No widths array is passed, so only the total is computed.
		return MeasureText(text, fontSize, null);
	}

	public override double Absorbance(string text, double fontSize, out CharWidth[] widths)
	{
		// The array has one slot per input character, filled in order by SumWidths.
		widths = new CharWidth[text.Length];
		return MeasureText(text, fontSize, widths);
	}

	public override double Absorbance(ITextRange range, double fontSize)
	{
		// Range overloads measure from 0 to the last index of the font string; PrepareRange may
		// move that end to the last index of the text.
		return Absorbance(range, 0, range.GetFont().Length - 1, fontSize);
	}

	public override double Absorbance(ITextRange range, double fontSize, out CharWidth[] widths)
	{
		return MeasureRange(range, 0, range.GetFont().Length - 1, fontSize, out widths);
	}

	public override void Absorbance(ITextRange range, double fontSize, out double width, out double height, out CharWidth[] widths, out bool fits, bool wrap)
	{
		// The wrap flag is not read; height always equals fontSize and fits is always true.
		height = fontSize;
		fits = true;
		width = Absorbance(range, fontSize, out widths);
	}

	public override double Absorbance(ITextRange range, int start, int end, double fontSize)
	{
		string font = range.GetFont();
		PrepareRange(range, font, ref end);
		return SumWidths(range.GetText(), font, start, end, fontSize, null, true);
	}

	public override double Absorbance(ITextRange range, int start, int end, double fontSize, out CharWidth[] widths)
	{
		return MeasureRange(range, start, end, fontSize, out widths);
	}

	public override double Absorbance(ITextRange range, int start, int end, double fontSize, out CharWidth[] widths, bool wrap)
	{
		// The wrap flag does not change the result; this measures exactly like the overload
		// without it.
		return MeasureRange(range, start, end, fontSize, out widths);
	}

	/// <summary>
	/// When text settings exist, the escaped codes drive the width-list lookup while the raw text
	/// is still used for the cmap lookup. allowZero is false here, so code 0 never takes a listed
	/// width.
	/// </summary>
	private double MeasureText(string text, double fontSize, CharWidth[] widths)
	{
		string codes = text;
		if (GetTextSettings() != null)
			codes = ((IStringTransform2)GetTextSettings()).Escape(text);
		return SumWidths(codes, text, 0, text.Length - 1, fontSize, widths, false);
	}

	private double MeasureRange(ITextRange range, int start, int end, double fontSize, out CharWidth[] widths)
	{
		string font = range.GetFont();
		PrepareRange(range, font, ref end);
		// The array is sized after PrepareRange, so its length matches the end that may have been
		// adjusted.
		widths = new CharWidth[end - start + 1];
		return SumWidths(range.GetText(), font, start, end, fontSize, widths, true);
	}

	/// <summary>
	/// Sums widths for positions start to end inclusive. With a width list, code c maps to index c
	/// minus the first char, so with a first char of 32 the code 65 reads entry 33. Codes outside
	/// the list fall back to the character map's default width, or to 0 without one. Without a
	/// list, widths come from the descriptor's glyph metrics for the characters of text. Each
	/// width, in thousandths of an em, is scaled by fontSize/1000, so 500 at size 12 adds 6.
	/// </summary>
	private double SumWidths(string codes, string text, int start, int end, double fontSize, CharWidth[] widths, bool allowZero)
	{
		double total = 0d;
		List<PdfObject> widthList = GetWidths();
		if (widthList != null)
		{
			int firstChar = GetFirstChar();
			for (int i = start; i <= end; i++)
			{
				double width = 0d;
				bool found = false;
				// Because & binds tighter than ||, a nonzero code is always looked up, while code
				// 0 is looked up only when the first char is 0 and allowZero is set.
				if (codes[i] != 0 || (codes[i] == 0 && firstChar == 0) & allowZero)
				{
					if (codes[i] >= firstChar && widthList.Count > codes[i] - firstChar)
					{
						width = widthList[codes[i] - firstChar].Resolve().ToDouble();
						found = true;
					}
				}
				if (!found && GetCharacterMap() != null && GetCharacterMap().GetFlags() != null && !GetCharacterMap().GetFlags().IsNull())
				{
					width = GetCharacterMap().GetFlags().Resolve().ToDouble();
				}
				width = width * fontSize / 1000d;
				total += width;
				if (widths != null)
				{
					widths[i - start] = new CharWidth(width, fontSize);
					// Kerning is cleared only on the width-list path.
					widths[i - start].Kerning = 0d;
				}
			}
		}
		else if (GetFontDescriptor() is FontFile2 && ((FontFile2)GetFontDescriptor()).GetTables().GetCmap() != null)
		{
			for (int k = start; k <= end; k++)
			{
				Glyph glyph = GetFontDescriptor().GetEncoding().GetGlyph(text[k]);
				double width = GetFontDescriptor().GetFormat().GetGlyphWidth(glyph) / GetFontDescriptor().GetFormat().GetUnitsPerEm() * 1000d;
				width = width * fontSize / 1000d;
				total += width;
				if (widths != null)
				{
					widths[k - start] = new CharWidth(width, fontSize);
				}
			}
		}
		return total;
	}

	/// <summary>
	/// Gives the range this object's text settings when it has none of its own. When the text and
	/// font strings differ in length, end is reset to the text's last index, overriding the
	/// caller's value.
	/// </summary>
	private void PrepareRange(ITextRange range, string font, ref int end)
	{
		if (GetTextSettings() != null && range.GetBorder() == null)
		{
			range.SetBorder(GetTextSettings());
		}
		if (range.GetText().Length != font.Length)
		{
			end = range.GetText().Length - 1;
		}
	}

	/// <summary>
	/// Measures a glyph group the way SumWidths does. With a width list, each item's code is looked
	/// up, and code 0 only when the first char is 0. Otherwise the passed font's glyph metrics are
	/// used if it has a cmap. Height is always fontSize, fits is always true, and wrap is not read.
	/// </summary>
	public void Intersect(IFontDescriptor font, LabelledItemGroup group, double fontSize, out double width, out double height, out CharWidth[] widths, out bool fits, bool wrap)
	{
		height = fontSize;
		fits = true;
		width = 0d;
		int count = group.GetItems().Count;
		widths = new CharWidth[count];
		List<PdfObject> widthList = GetWidths();
		if (widthList != null)
		{
			int listCount = widthList.Count;
			int firstChar = GetFirstChar();
			for (int j = 0; j < count; j++)
			{
				double w = 0d;
				bool found = false;
				GlyphItem item = group.GetItems()[j];
				if (item.GetCode() != 0 || item.GetCode() == 0 && firstChar == 0)
				{
					if (item.GetCode() >= firstChar && listCount > item.GetCode() - firstChar)
					{
						w = widthList[item.GetCode() - firstChar].Resolve().ToDouble();
						found = true;
					}
				}
				if (!found && GetCharacterMap() != null && GetCharacterMap().GetFlags() != null && !GetCharacterMap().GetFlags().IsNull())
				{
					w = GetCharacterMap().GetFlags().Resolve().ToDouble();
				}
				w = w * fontSize / 1000d;
				width = width + w;
				widths[j] = new CharWidth(w, fontSize);
			}
			// Returning here keeps the font metrics from replacing the listed widths.
			return;
		}
		if (font is FontFile2 && ((FontFile2)font).GetTables().GetCmap() != null)
		{
			for (int l = 0; l < count; l++)
			{
				Glyph glyph = group.GetItems()[l].GetGlyph();
				double w = font.GetFormat().GetGlyphWidth(glyph) / font.GetFormat().GetUnitsPerEm() * 1000d;
				w = w * fontSize / 1000d;
				width = width + w;
				widths[l] = new CharWidth(w, fontSize);
			}
		}
	}

	/// <summary>
	/// Unlike the overload with wrap, this one prefers the passed font's glyph metrics and never
	/// reads the width list. Without a font, every item gets the same default width from the
	/// character map. With neither, the total is 0 and all widths stay null.
	/// </summary>
	public void Intersect(IFontDescriptor font, LabelledItemGroup group, double fontSize, out double width, out double height, out CharWidth[] widths, out bool fits)
	{
		height = fontSize;
		fits = true;
		width = 0d;
		int count = group.GetItems().Count;
		widths = new CharWidth[count];
		if (font != null)
		{
			int h = 0;
			while (h < count)
			{
				Glyph glyph = group.GetItems()[h].GetGlyph();
				double w = font.GetFormat().GetGlyphWidth(glyph) / font.GetFormat().GetUnitsPerEm() * 1000d;
				w = w * fontSize / 1000d;
				width = width + w;
				widths[h] = new CharWidth(w, fontSize);
				h++;
			}
			return;
		}
		if (GetCharacterMap() != null && GetCharacterMap().GetFlags() != null && !GetCharacterMap().GetFlags().IsNull())
		{
			for (int j = 0; j < count; j++)
			{
				double w = GetCharacterMap().GetFlags().Resolve().ToDouble();
				w = w * fontSize / 1000d;
				width = width + w;
				widths[j] = new CharWidth(w, fontSize);
			}
		}
	}

	/// <summary>
	/// Keeps the base value unless it lies within 0.1 of zero. In that case a FontFile2 falls back
	/// to its maximum advance width over units per em, times size, so 2048 over 2048 at size 12
	/// gives 12.
	/// </summary>
	public override double ScaleValue(double size)
	{
		double result = base.ScaleValue(size);
		if (PdfUtilities.AreDoublesClose(result, 0d, 0.1))
		{
			if (GetFontDescriptor() is FontFile2)
			{
				FontFile2 fontFile = (FontFile2)GetFontDescriptor();
				result = (double)fontFile.GetTables().GetHorizontalHeader().GetAdvanceWidthMax() / (double)fontFile.GetTables().GetHead().GetUnitsPerEm() * size;
			}
		}
		return result;
	}

	/// <summary>
	/// Reads the value from the character map once and caches it in propertyCache under a fixed
	/// key, so later calls skip the clamping. A positive value whose sum with the second value read
	/// exceeds 1024 becomes 0, as does any value below -2048. The result is value/1000 × size, so
	/// -200 at size 10 gives -2.
	/// </summary>
	public override double CorrectionFactor(double size)
	{
		double space = 0d;
		double maxValue;
		if (!propertyCache.ContainsKey(StringTable5.Lookup(-844128135)))
		{
			space = (GetCharacterMap() != null && GetCharacterMap().GetNamedItem() != null) ? GetCharacterMap().GetNamedItem().ToDouble() : 0d;
			maxValue = (GetCharacterMap() != null && GetCharacterMap().GetChildNodes() != null) ? GetCharacterMap().GetChildNodes().ToDouble() : 0d;
			if (space > 0d && (maxValue + space) > 1024d)
				space = 0d;
			if (space < -2048d)
				space = 0d;
			propertyCache[StringTable5.Lookup(-844128135)] = space;
		}
		else
		{
			space = (double)propertyCache[StringTable5.Lookup(-844128135)];
		}
		double result = space / 1000d * size;
		// A result within 0.1 of zero falls back, for a FontFile2, to the ascender over units per
		// em times size, so 1536 over 2048 at size 10 gives 7.5.
		if (PdfUtilities.AreDoublesClose(result, 0d, 0.1) && GetFontDescriptor() is FontFile2)
		{
			FontFile2 fontFile = (FontFile2)GetFontDescriptor();
			result = (double)fontFile.GetTables().GetHorizontalHeader().GetAscender() / (double)fontFile.GetTables().GetHead().GetUnitsPerEm() * size;
		}
		return result;
	}

	/// <summary>
	/// On first use, creates a character map using HasCalibration() and rebuilds the 256 widths
	/// once the map exists; if creation yields null, the source is not attached. The source then
	/// replaces or adds one fixed entry in the map's entries.
	/// </summary>
	internal override void AttachSource(IFlowNode source)
	{
		if (GetCharacterMap() == null)
		{
			IDomNode map = ConformanceHelper.CreateCharacterMap(this, HasCalibration());
			if (map == null)
				return;
			SetCharacterMap(map);
			FillSpectrum(GetFontDescriptor(), 0, 255);
		}
		INamedNodeCollection entries = GetCharacterMap().GetEntries();
		if (entries.Contains(StringTable5.Lookup(-845038940)))
		{
			entries.Set(StringTable5.Lookup(-845038940), (PdfObject)source);
			return;
		}
		entries.Add(StringTable5.Lookup(-845038940), (PdfObject)source);
	}

	/// <summary>
	/// Fails whenever the base call fails. For a FontFile2, it also requires
	/// FontLookup2.ContainsAll on the descriptor and the resource's Name; other descriptors pass on
	/// the base result alone.
	/// </summary>
	public override bool TryCreateSpectrum(ColorMap3 resource, out ITextRange result, IValidatable owner = null)
	{
		if (!base.TryCreateSpectrum(resource, out result, null))
			return false;

		return !(GetFontDescriptor() is FontFile2) || FontLookup2.ContainsAll(GetFontDescriptor(), resource.Name);
	}

	/// <summary>
	/// True only for a FontFile2 that has tables and a cmap and reports IsSymbolic; any other
	/// descriptor, or a missing table, gives false.
	/// </summary>
	public bool HasCalibration()
	{
		FontFile2 localCollectionFont = GetFontDescriptor() as FontFile2;
		if (localCollectionFont != null)
		{
			if (localCollectionFont.GetTables() != null && localCollectionFont.GetTables().GetCmap() != null)
				return localCollectionFont.IsSymbolic();
		}
		return false;
	}
}
