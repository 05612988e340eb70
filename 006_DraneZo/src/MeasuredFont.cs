/*
 * Builds and measures a TrueType-subtype font object whose dictionary holds WinAnsiEncoding, a
 * descriptor, a 256-entry widths array and a serif family name. The object is created from a host
 * object, a .pfb or .pfm file, or a loaded TrueTypeFont. The file and font constructors add their
 * dictionary entries in a fixed order and compute the widths last. Text measurement first looks up
 * the stored Widths entries by character code, falls back to the descriptor's MissingWidth, and
 * otherwise uses the font's own glyph advances. Ascent and descent come from the descriptor, and
 * near-zero values are replaced by metrics from the hhea and head tables.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class MeasuredFont : ConfigNode, IPageSource
{
	internal MeasuredFont(Host ttf):
		base(ttf)
	{
		LoadFromHost();
	}

	internal MeasuredFont(FormContext ctx, string path):
		base(CurveFactory.CreateReference(ctx, ctx.GetObjectTable().NextObjectNumber(), 0))
	{
		SetFontDictionary(CurveFactory.CreateDictionary(ctx));
		GetFontDictionary().Add("Subtype", CurveFactory.CreateName("TrueType"));
		GetFontDictionary().Add("Encoding", CurveFactory.CreateName("WinAnsiEncoding"));
		IStoreEntries value = null;
		// The extension check is case-insensitive because of ToLower. Any extension other than
		// .pfb or .pfm throws before BaseFont or the widths are added.
		string extension = Path.GetExtension(path);
		if (extension.ToLower() == ".pfb")
		{
			value = CurveFactory.CreateFontFileDescriptor(this, path, 0);
			SetFont(CurveFactory.LoadFontFile(path, 0));
		}
		else if (extension.ToLower() == ".pfm")
		{
			value = CurveFactory.CreateMetricsDescriptor(this, path);
			SetFont(CurveFactory.LoadMetricsFile(path));
		}
		else
		{
			throw new NotSupportedException();
		}
		// A font that loads as a TrueTypeFont takes its BaseFont from the name table. Any other
		// font takes it from the descriptor built above.
		TrueTypeFont font = GetFont() as TrueTypeFont;
		if (font != null)
		{
			GetFontDictionary().Add("BaseFont", CurveFactory.CreateName(font.GetNameTable().GetFontName()));
		}
		else
		{
			GetFontDictionary().Add("BaseFont", value.GetBaseFont());
		}
		GetFontDictionary().Add("FontFamily", CurveFactory.CreateName(CacheRegistry.GetFamilyName(FontFamilyType.Serif)));
		GetFontDictionary().Add("FontDescriptor", value);
        SetEmbedded(false);
        SetSymbolic(false);
        // The widths are built last, after Encoding has been added, because BuildWidths maps every
        // code through GetEncoding.
        BuildWidths(GetFont());
	}

    internal MeasuredFont(FormContext ctx, TrueTypeFont font)
        : base(CurveFactory.CreateReference(ctx, ctx.GetObjectTable().NextObjectNumber(), 0))
    {
        SetFontDictionary(CurveFactory.CreateDictionary(ctx));
        GetFontDictionary().Add("Subtype", CurveFactory.CreateName("TrueType"));
        GetFontDictionary().Add("Encoding", CurveFactory.CreateName("WinAnsiEncoding"));
        // The descriptor is built from the font before SetFont is called.
        IStoreEntries value = CurveFactory.CreateMetricsDescriptor(font, this);
        SetFont(font);

        if (font != null)
        {
            GetFontDictionary().Add("BaseFont", CurveFactory.CreateName(font.GetNameTable().GetFontName()));
        }
        else
        {
            GetFontDictionary().Add("BaseFont", value.GetBaseFont());
        }

        GetFontDictionary().Add("FontFamily", CurveFactory.CreateName(CacheRegistry.GetFamilyName(FontFamilyType.Serif)));
        GetFontDictionary().Add("FontDescriptor", value);

        SetEmbedded(false);
        SetSymbolic(false);
        BuildWidths(GetFont());
    }

    private void BuildWidths(PageBlock2 font)
	{
		FontEncoding encoding = GetEncoding();
		// There is one slot per single-byte code, 0 to 255, which matches the FirstChar and
		// LastChar written below.
		double[] widths = new double[256];
		for (int k = 0; k < 256; k++)
		{
			int value = encoding.ToUnicode(k, false);
			GlyphSource glyph = font != null ? font.GetCharacterMap().GetGlyph((char)value) : null;
			if (glyph != null)
			{
				// The glyph advance is converted from font units to a 1000-unit em, the scale that
				// SumWidths later divides by. Codes with no glyph, or no font at all, get 700.
				double width = font.GetGlyphMetrics(glyph).GetAdvance() / font.GetMetrics().GetUnitsPerEm() * 1000.0;
				widths[k] = width;
			}
			else
			{
				widths[k] = 700.0;
			}
		}
		GetFontDictionary().Add("FirstChar", CurveFactory.CreateNumber(0));
		GetFontDictionary().Add("LastChar", CurveFactory.CreateNumber(255));
		// The widths array is stored as a separate indirect object with a new object number,
		// rather than inline in the dictionary.
		GetFontDictionary().Add("Widths", CurveFactory.CreateReference(this, this.GetObjectTable().NextObjectNumber(), 0, CurveFactory.CreateArray(this, widths)));
	}

	public override double MeasureWidth(string text, double size)
	{
		return this.MeasureText(text, size, null);
	}

	public override double MeasureWidth(string text, double size, out PageRect[] glyphsWidths)
	{
		glyphsWidths = new PageRect[text.Length];
		return this.MeasureText(text, size, glyphsWidths);
	}

	public override double MeasureWidth(FontProgram text, double size)
	{
		return this.MeasureWidth(text, 0, text.GetText().Length - 1, size);
	}

	public override double MeasureWidth(FontProgram text, double size, out PageRect[] glyphsWidths)
	{
		return this.MeasureText(text, 0, text.GetText().Length - 1, size, out glyphsWidths);
	}

	public override void MeasureWidth(FontProgram text, double size, out double totalWidth, out double full, out PageRect[] glyphsWidths, out bool hasWidths, bool roundWidths)
	{
		full = (totalWidth = size);
		hasWidths = true;
		totalWidth = this.MeasureWidth(text, size, out glyphsWidths);
	}

	public override double MeasureWidth(FontProgram text, int begin, int end, double size)
    {
        string textLet = text.GetText();
        this.PrepareText(text, textLet, ref end);
        return this.SumWidths(text.GetEncodedText(), textLet, begin, end, size, null, true);
	}

	public override double MeasureWidth(FontProgram text, int begin, int end, double size, out PageRect[] glyphsWidths)
	{
		return this.MeasureText(text, begin, end, size, out glyphsWidths);
	}

	public override double MeasureWidth(FontProgram text, int begin, int end, double size, out PageRect[] glyphsWidths, bool hasWidths)
	{
		return this.MeasureText(text, begin, end, size, out glyphsWidths);
	}

	private double MeasureText(string text, double size, PageRect[] glyphsWidths)
	{
		string textVal = text;
		if (GetEncoding() != null)
		{
			// With an encoding present, widths are looked up by encoded codes. The original string
			// is still passed for the cmap fallback in SumWidths.
			textVal = ((SourceContext)GetEncoding()).Encode(text);
		}
		return this.SumWidths(textVal, text, 0, text.Length - 1, size, glyphsWidths, false);
	}

	private double MeasureText(FontProgram text, int begin, int end, double size, out PageRect[] glyphsWidths)
	{
        string textLet = text.GetText();
        this.PrepareText(text, textLet, ref end);
		// PrepareText runs first because it may move end, and the output array must match the
		// adjusted range.
		glyphsWidths = new PageRect[end - begin + 1];
		return this.SumWidths(text.GetEncodedText(), textLet, begin, end, size, glyphsWidths, true);
	}

    /// <param name="encoded">Encoded text.</param>
    /// <param name="text">Text.</param>
    /// <param name="begin">A index in text, starting with which we will calcilate the width.</param>
    /// <param name="end">A index in text, at which calculation will stop.</param>
    /// <param name="size">Font size</param>
    /// <param name="glyphsWidths">Glyphs widths.</param>
    /// <param name="hasWidths">If false, we don't need to correct calculations about widths.</param>
    /// <returns>The width of the text - sum of all symbols widths.</returns>
    private double SumWidths(string encoded, string text, int begin, int end, double size, PageRect[] glyphsWidths, bool hasWidths)
	{
		// The child nodes hold the stored widths, indexed from GetMinIndex(). When they exist they
		// take priority over the font's own metrics.
		List<IPdfValue> list = this.GetChildNodes();
		double total = 0.0;
		bool flag = hasWidths;
		double width;
		if (list != null)
		{
			int firstChar = this.GetMinIndex();
			for (int i = begin; i <= end; i++)
			{
				width = 0.0;
				bool found = false;
				// Because && binds tighter than ||, any nonzero code is always looked up. Code 0
				// is looked up only when firstChar is 0 and hasWidths is true.
				if (encoded[i] != 0 || (encoded[i] == 0 && firstChar == 0) && flag)
				{
					// The offset is the code minus firstChar. With firstChar 32, code 65 reads
					// list[33]. Code 20, or any code past the end of the list, falls through to
					// MissingWidth, or to 0 when the descriptor has none.
					if (encoded[i] >= firstChar && list.Count > encoded[i] - firstChar)
					{
						width = (double)list[encoded[i] - firstChar].AsNumber().ToDouble();
						found = true;
					}
				}
				if (!found && this.GetDescriptor() != null && this.GetDescriptor().GetMissingWidth() != null && !this.GetDescriptor().GetMissingWidth().IsNull())
				{
					width = (double)this.GetDescriptor().GetMissingWidth().AsNumber().ToDouble();
				}
				// Widths are stored per 1000 units, so a stored 500 at size 12 becomes 500 × 12 /
				// 1000 = 6.0.
				width = width * size / 1000.0;
				total += width;
				if (glyphsWidths != null)
				{
					glyphsWidths[i - begin] = new PageRect(width, size);
					glyphsWidths[i - begin].Offset = 0.0;
				}
			}
		}
		else if (this.GetFont() is TrueTypeFont && ((TrueTypeFont)this.GetFont()).GetTables().GetCmap() != null)
		{
			for (int k = begin; k <= end; k++)
			{
				// This fallback looks up the unencoded characters through the font's cmap. When
				// neither the widths list nor a TrueType cmap exists, the total stays 0 and
				// glyphsWidths is left unfilled.
				GlyphSource glyph = this.GetFont().GetCharacterMap().GetGlyph(text[k]);
				width = this.GetFont().GetMetrics().GetAdvanceWidth(glyph) / this.GetFont().GetMetrics().GetUnitsPerEm() * 1000.0;
				width = width * size / 1000.0;
				total += width;
				if (glyphsWidths != null)
				{
					glyphsWidths[k - begin] = new PageRect(width, size);
				}
			}
		}
		return total;
	}

	private void PrepareText(FontProgram text, string textLet, ref int end)
	{
		if (this.GetEncoding() != null && text.GetCharacterMap() == null)
		{
			// The font's encoding becomes the program's character map only if the program has
			// none. This happens before the encoded text is read below.
			text.SetCharacterMap(this.GetEncoding());
		}
		if (text.GetEncodedText().Length != textLet.Length)
		{
			// When encoding changes the length, end moves to the last encoded index, whatever the
			// caller asked for, so the loops in SumWidths follow the encoded text.
			end = text.GetEncodedText().Length - 1;
		}
	}

	public void MeasureWidth(PageBlock2 font, ContentLayout layout, double size, out double totalWidth, out double full, out PageRect[] glyphsWidths, out bool hasWidths, bool roundWidths)
	{
		full = size;
		hasWidths = true;
		totalWidth = 0.0;
		int count = layout.GetGlyphs().Count;
		glyphsWidths = new PageRect[count];
		List<IPdfValue> list = this.GetChildNodes();
		if (list != null)
		{
			int listCount = list.Count;
			int firstChar = this.GetMinIndex();
			for (int i = 0; i < count; i++)
			{
				double width = 0.0;
				bool found = false;
				LayoutGlyph glyph = layout.GetGlyphs()[i];
				// The lookup matches SumWidths, but it uses shaped glyph codes from the layout and
				// has no hasWidths condition, so code 0 is looked up whenever firstChar is 0.
				if (glyph.GetCode() != 0 || (glyph.GetCode() == 0 && firstChar == 0))
				{
					if (glyph.GetCode() >= firstChar && listCount > glyph.GetCode() - firstChar)
					{
						width = (double)list[glyph.GetCode() - firstChar].AsNumber().ToDouble();
						found = true;
					}
				}
				if (!found && this.GetDescriptor() != null && this.GetDescriptor().GetMissingWidth() != null && !this.GetDescriptor().GetMissingWidth().IsNull())
				{
					width = (double)this.GetDescriptor().GetMissingWidth().AsNumber().ToDouble();
				}
				width = width * size / 1000.0;
				totalWidth += width;
				glyphsWidths[i] = new PageRect(width, size);
			}
			return;
		}
		// Without a widths list, the advances come from the font passed in, not from GetFont(). If
		// that font is not a TrueType font with a cmap, the total stays 0.
		if (font is TrueTypeFont && ((TrueTypeFont)font).GetTables().GetCmap() != null)
		{
			for (int j = 0; j < count; j++)
			{
				GlyphSource glyph = layout.GetGlyphs()[j].GetGlyph();
				double width = font.GetMetrics().GetAdvanceWidth(glyph) / font.GetMetrics().GetUnitsPerEm() * 1000.0;
				width = width * size / 1000.0;
				totalWidth += width;
				glyphsWidths[j] = new PageRect(width, size);
			}
		}
	}

    public void FillLayoutAdvances(PageBlock2 font, ContentLayout layout, double size, out double totalWidth, out double full, out PageRect[] glyphsWidths, out bool hasWidths)
	{
		full = size;
		hasWidths = true;
		totalWidth = 0.0;
		int count = layout.GetGlyphs().Count;
		glyphsWidths = new PageRect[count];
		// A supplied font always wins here, even when a widths list exists. Without a font, every
		// glyph gets the descriptor's MissingWidth, or the totals stay 0 when there is none.
		if (font != null)
		{
			for (int i = 0; i < count; i++)
			{
				GlyphSource glyph = layout.GetGlyphs()[i].GetGlyph();
				double width = font.GetMetrics().GetAdvanceWidth(glyph) / font.GetMetrics().GetUnitsPerEm() * 1000.0;
				width = width * size / 1000.0;
				totalWidth += width;
				glyphsWidths[i] = new PageRect(width, size);
			}
			return;
		}
		if (this.GetDescriptor() != null && this.GetDescriptor().GetMissingWidth() != null && !this.GetDescriptor().GetMissingWidth().IsNull())
		{
			for (int j = 0; j < count; j++)
			{
				double width = (double)this.GetDescriptor().GetMissingWidth().AsNumber().ToDouble();
				width = width * size / 1000.0;
				totalWidth += width;
				glyphsWidths[j] = new PageRect(width, size);
			}
		}
	}

	public override double AdjustAdvance(double lineSpacing)
	{
		double num = base.AdjustAdvance(lineSpacing);
		// A base ascent within 0.1 of zero is replaced by the hhea ascender per em. For example,
		// an ascender of 1638 with 2048 units per em at lineSpacing 10 gives about 8.0.
		if (DataEntryReader.IsNear(num, 0.0, 0.1))
		{
			TrueTypeFont font = (base.GetFont() as TrueTypeFont);
			if (font != null)
			{
				num = (double)font.GetTables().GetHorizontalHeader().GetAscender() / (double)font.GetTables().GetHead().GetUnitsPerEm() * lineSpacing;
			}
		}
		return num;
	}

	public override double GetCachedAdvance(double lineSpacing)
	{
		double num = 0.0;
		// The raw descent, in 1000-unit space, is computed once and cached under "ExtDescent".
		// Only the scaling by lineSpacing is repeated on each call.
		if (!this.cache.ContainsKey("ExtDescent"))
		{
			num = ((this.GetDescriptor() != null && this.GetDescriptor().GetDescent() != null) ? ((double)this.GetDescriptor().GetDescent().ToDouble()) : 0.0);
			double ascent = (this.GetDescriptor() != null && this.GetDescriptor().GetAscent() != null) ? ((double)this.GetDescriptor().GetAscent().ToDouble()) : 0.0;
			// A positive descent is discarded when ascent plus descent exceeds 1024. A descent
			// below -2048 is also discarded. Both cases fall back to 0.
			if (num > 0.0 && ascent + num > 1024.0)
			{
				num = 0.0;
			}
			if (num < -2048.0)
			{
				num = 0.0;
			}
			this.cache["ExtDescent"] = num;
		}
		else
		{
			num = (double)this.cache["ExtDescent"];
		}
		// A descent of -200 at lineSpacing 12 gives -2.4. A result within 0.1 of zero is then
		// replaced by the hhea descender when the font is TrueType.
		num = num / 1000.0 * lineSpacing;
		if (DataEntryReader.IsNear(num, 0.0, 0.1))
		{
			TrueTypeFont font = (base.GetFont() as TrueTypeFont);
			if (font != null)
			{
				num = (double)font.GetTables().GetHorizontalHeader().GetDescender() / (double)font.GetTables().GetHead().GetUnitsPerEm() * lineSpacing;
			}
		}
		return num;
	}

	internal override void AttachParent(Host host)
	{
		if (this.GetDescriptor() != null)
		{
			PdfDictionary dictionary = this.GetDescriptor().GetDictionary();
			// The host is stored under "ts:Data", replacing any existing entry so the key appears
			// only once. Nothing is stored when there is no descriptor.
			if (dictionary.Contains("ts:Data"))
			{
                dictionary.Set("ts:Data", host);
				return;
			}
			dictionary.Add("ts:Data", host);
		}
	}

	public override bool TryResolve(TextRequest request, out FontProgram program, WorldTransform worldTransform = null)
	{
		if (!base.TryResolve(request, out program, null))
		{
			return false;
		}
		// Fonts that are not TrueType are accepted once the base resolves. TrueType fonts must
		// also be able to render the requested text.
		return !(base.GetFont() is TrueTypeFont) || TextLayoutEngine.CanRender(base.GetFont(), request.Text);
	}
}
