/*
 * Builds the single TextElement that Produce hands out, or leaves it null when skipLayout is set.
 * The constructor first resolves a font: from per-thread caches of embedded font files keyed by
 * description, or else by name through the normalizer and the factory. It then derives the brush
 * and pen from the segment's colours and rendering mode, measures the text and composes the
 * element's matrix. ClearCaches empties both per-thread maps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class TextRunElement : abcr, IProducer<TextElement>
{
	/// <summary>
	/// A ThreadStatic initialiser runs only on the thread that initialises the type, so other
	/// threads see null; this is why the getters below create each map lazily.
	/// </summary>
	[System.ThreadStatic]
	private static ResourceMap<string, abcu> fontCache = new ResourceMap<string, abcu>();

	/// <summary>
	/// For each key, every StyledFont made from that cached font data, so that a reload can update
	/// all of them.
	/// </summary>
	[System.ThreadStatic]
	private static ResourceMap<string, List<StyledFont>> fontVariants = new ResourceMap<string, List<StyledFont>>();

	private TextElement element;

	private static ResourceMap<string, abcu> GetFontCache()
	{
		if (fontCache == null)
		{
			fontCache = new ResourceMap<string, abcu>();
		}
		return fontCache;
	}

	private static ResourceMap<string, List<StyledFont>> GetFontVariants()
	{
		if (fontVariants == null)
		{
			fontVariants = new ResourceMap<string, List<StyledFont>>();
		}
		return fontVariants;
	}

	internal static void ClearCaches()
	{
		GetFontCache().Clear();
		GetFontVariants().Clear();
	}

	public TextRunElement(lhc segment, LabelledItemGroup group, bool flag, double width, Dictionary<int, ibz> glyphMap, double scale, djs settings, double offset, IMatrixTransform transform, bool option, bool skipLayout, IFontDescriptor fontDescriptor)
		: base(segment, group, flag, width, glyphMap, scale, settings, offset, transform, option, skipLayout, fontDescriptor)
	{
		// With skipLayout set, element stays null and Produce returns null.
		if (skipLayout)
		{
			return;
		}
		if (segment == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844356914));
		}
		// Works on a clone so the segment keeps its own state; a negative value in the clone is
		// made positive.
		ITextState state = (ITextState)segment.__n53a183418595c9cedc84fd8e().Clone();
		if (state.__n9f38effce59a74136c93efcb() < 0.0)
		{
			state.__n9a2920309bc104b2c17bac44(Math.Abs(state.__n9f38effce59a74136c93efcb()));
		}
		float fontSize = GetFontSize(segment);
		// A negative size marks mirrored text: it becomes positive here and a y-flip is prepended
		// later, so -12 becomes 12.
		bool mirrored = fontSize < 0f;
		if (mirrored)
		{
			fontSize = Math.Abs(fontSize);
		}
		FontStyle fontStyle = Geometry2.bhyc(fontDescriptor.GetFlags());
		if (segment.__n53a183418595c9cedc84fd8e().__nc0c854e3e49dc9be40bd5d60() != null)
		{
			ITextRenderingState renderingState = (ITextRenderingState)segment.__n53a183418595c9cedc84fd8e().__nc0c854e3e49dc9be40bd5d60();
			// ForceBold replaces the descriptor's style with plain Bold instead of adding Bold to
			// it.
			if (renderingState.GetCharacterMap() != null && (renderingState.GetCharacterMap().__n0808d3e08364848efb2d5213() & FontFlags2.ForceBold) == FontFlags2.ForceBold)
			{
				fontStyle = FontStyle.Bold;
			}
		}
		StyledFont font = null;
		// The caches are used only when csrm holds and the descriptor is a FontFile2 that has a
		// description.
		if (segment.csrm() && fontDescriptor.GetDescription() != null && fontDescriptor is FontFile2)
		{
			string key = fontDescriptor.GetDescription();
			try
			{
				if (!GetFontCache().ContainsKey(key))
				{
					FontData2 fontData = ReadFontData(fontDescriptor as FontFile2);
					// On a miss, the cache stores the parsed data together with the fexb value it
					// was read with, and the new font starts the variant list.
					GetFontCache()[key] = new abcu(fontData, ((FontFile2)fontDescriptor).__n0b73f6506d65c31e0cda82bf().flzh().fexb());
					font = CreateFont(fontData, fontSize, fontStyle);
					List<StyledFont> list = new List<StyledFont>();
					list.Add(font);
					GetFontVariants()[key] = list;
				}
				else
				{
					abcu cached = GetFontCache()[key];
					// When fexb differs from the stored value, the data is read again and each
					// variant is rebuilt in place through CopyFrom with its own size and style, so
					// fonts already in use pick up the new data.
					if (((FontFile2)fontDescriptor).__n0b73f6506d65c31e0cda82bf().flzh().fexb() != cached.gypa())
					{
						cached.gyoz(ReadFontData(fontDescriptor as FontFile2));
						cached.gypb(((FontFile2)fontDescriptor).__n0b73f6506d65c31e0cda82bf().flzh().fexb());
						List<StyledFont> list2 = GetFontVariants()[key];
						foreach (StyledFont item in list2)
						{
							item.CopyFrom(new StyledFont(item.Size(), item.Style(), cached.gyoy()));
						}
					}
					List<StyledFont> list3 = GetFontVariants()[key];
					bool found = false;
					// Reuses a variant of the same size and style; if there is none, a new font is
					// created and added to the list.
					foreach (StyledFont item2 in list3)
					{
						if (item2.Size() == fontSize && item2.Style() == fontStyle)
						{
							found = true;
							font = item2;
							break;
						}
					}
					if (!found)
					{
						font = CreateFont(cached.gyoy(), fontSize, fontStyle);
						list3.Add(font);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is swallowed, so font may stay null and the named-font path below
				// takes over.
				PdfUtilities.IgnoreError(ex);
			}
		}
		if (font == null)
		{
			// The name is the descriptor's description when the inherited descriptor has one,
			// otherwise cssa, otherwise a looked-up default; a normalizer match swaps in its
			// family name.
			string fontName = ((!string.IsNullOrEmpty(__nfdba9b1932336ea9e0d8addd().GetDescription())) ? fontDescriptor.GetDescription() : ((!string.IsNullOrEmpty(segment.cssa())) ? segment.cssa() : StringTable5.Lookup(-844735122)));
			FontFile3 fontFile = FontNameNormalizer.fysq().fysy(fontName, false, true);
			if (fontFile != null)
			{
				fontName = fontFile.GetFamilyName();
			}
			font = FontFactory.GetDefault().CreateFont(fontName, fontSize, fontStyle, segment.cssa());
		}
		ColorValue6 strokeColor = Geometry2.bhye(segment.__nbacb9efea5ff1278733866ee().__nd79ffc4a55ffba16896b21c2(), segment.__nbacb9efea5ff1278733866ee().__n26a398130947aaec8ce5a642());
		ColorValue6 fillColor = Geometry2.bhye(segment.__nbacb9efea5ff1278733866ee().__nd797c148304183b2e2a36480(), segment.__nbacb9efea5ff1278733866ee().__ne4757dc86355c320a5bdac39());
		// Under csra, Invisible mode rebuilds both colours with a leading 0 component.
		if (segment.csra && segment.__n53a183418595c9cedc84fd8e().__n15024d16865b88ed992e05b3() == DraneZo.Text.TextRenderingMode.Invisible)
		{
			fillColor = new ColorValue6(0, fillColor);
			strokeColor = new ColorValue6(0, strokeColor);
		}
		ContextBinding fillBrush = new ContextBinding(fillColor);
		PenSettings strokePen = new PenSettings(new ContextBinding(strokeColor));
		// Fill-only modes drop the pen and stroke-only modes drop the brush; every other mode
		// keeps both.
		if (segment.__n53a183418595c9cedc84fd8e().__n15024d16865b88ed992e05b3() == DraneZo.Text.TextRenderingMode.FillText || segment.__n53a183418595c9cedc84fd8e().__n15024d16865b88ed992e05b3() == DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping)
		{
			strokePen = null;
		}
		if (segment.__n53a183418595c9cedc84fd8e().__n15024d16865b88ed992e05b3() == DraneZo.Text.TextRenderingMode.StrokeText || segment.__n53a183418595c9cedc84fd8e().__n15024d16865b88ed992e05b3() == DraneZo.Text.TextRenderingMode.StrokeTextAndAddPathToClipping)
		{
			fillBrush = null;
		}
		SizeF size = font.MeasureSize(group.aouv());
		// A non-zero width passed in overrides the measured width, while the height stays as
		// measured.
		if (width != 0.0)
		{
			size.Width = (float)width;
		}
		element = new TextElement(font, fillBrush, strokePen, GetOrigin(segment), group.aouv(), size, (float)state.__nacafb8da1d825479a248064d());
		if (segment.csrk())
		{
			element.cigg(StringTable5.Lookup(-844356909));
		}
		TransformMatrix2 baseMatrix = (__necca7f0a8e60a8fbf1ebbdba() as hck).__n92fba223ca542b81067c49b1();
		TransformMatrix2 matrix = baseMatrix.ceyp();
		// Prepending applies the y-flip before the base matrix, and the segment's own matrix is
		// appended after both.
		if (mirrored)
		{
			matrix.ceyc(new TransformMatrix2(1f, 0f, 0f, -1f, 0f, 0f), MatrixOrder.Prepend);
		}
		matrix.ceyc((segment.__nbacb9efea5ff1278733866ee().__n61539af336ddbed0f184c026() as hck).__n92fba223ca542b81067c49b1(), MatrixOrder.Append);
		// An identity result is stored as only a point from ceyv and ceyw, not as a full matrix.
		if (MatrixExtensions.IsIdentity(matrix))
		{
			element.cifr(new PointF(matrix.ceyv(), matrix.ceyw()));
		}
		else
		{
			element.cifu(matrix);
		}
		if (segment.__nbacb9efea5ff1278733866ee().__n26a398130947aaec8ce5a642() != 0f)
		{
			// Divides by the square root of the absolute value of ceyr·ceyu − ceys·ceyt. For
			// example, 2, 2, 0 and 0 give 4 and a divisor of 2, so a value of 3 becomes 1.5.
			double scaleFactor = Math.Sqrt(Math.Abs((double)(baseMatrix.ceyr() * baseMatrix.ceyu() - baseMatrix.ceys() * baseMatrix.ceyt())));
			element.cifp((float)((double)segment.__nbacb9efea5ff1278733866ee().__nf4bd7805485f642ca141a667() / scaleFactor));
		}
	}

	private PointF GetOrigin(RenderedPage segment)
	{
		// Ignores the segment, so every element is laid out from the origin.
		return new PointF(0f, 0f);
	}

	private FontData2 ReadFontData(FontFile2 fontFile)
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			Stream stream = fontFile.GetParent().GetTables()[0].fikh().__n2966e353edb05252e688cd4d();
			// Rewinds the table stream so that an earlier read cannot cut the copy short.
			stream.Position = 0L;
			StreamCopier.bepx(stream, memoryStream);
			ByteArraySource source = new ByteArraySource(memoryStream.ToArray());
			FontParser parser = new FontParser();
			return parser.aqpy((StreamSource)source, fontFile.GetDescription());
		}
		finally
		{
			((IDisposable)memoryStream)?.Dispose();
		}
	}

	private StyledFont CreateFont(FontData2 fontData, float size, FontStyle style)
	{
		StyledFont result = new StyledFont(size, style, fontData);
		return result;
	}

	private float GetFontSize(RenderedPage segment)
	{
		return (float)segment.__n53a183418595c9cedc84fd8e().__n9f38effce59a74136c93efcb();
	}

	public override string ToString()
	{
		return string.Format(StringTable5.Lookup(-844356881), __n6fd85fb603d67f9d864a4735(), __n23630cd02e095bbc4798aef4(), __n86fcda1a1171cb65a9e004b9(), __necca7f0a8e60a8fbf1ebbdba().GetTranslateX(), __necca7f0a8e60a8fbf1ebbdba().GetTranslateY());
	}

	public TextElement Produce()
	{
		return element;
	}
}
