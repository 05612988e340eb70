/*
 * Wraps one run of glyphs from an ElementBinder, together with the page's text state, as an
 * IFontMetrics3 line that gives per-glyph runs, total width and offset, spacing and indent. Glyphs
 * returns a collection whose enumerator calls GetRun for each index below GlyphCount, so
 * TotalWidth and TotalOffset rebuild every run on each call. GetRun combines the glyph's entry in
 * the overrides map with character spacing, rise, leading and word-spacing scaling from the text
 * state. A second line object is built on first request and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class ShapedTextLine : IFontMetrics3
{
	private readonly IPageContext2 pageContext;
	private readonly ElementBinder docIt;
	private readonly Dictionary<int, CoordinatePair2> additionalLineStyles;
	private readonly double defaultLineSpacing;
	private readonly double maxWordWidth;
	private readonly rbm text;
	/// <summary>
	/// Holds the constructor's checkBidi flag; ApplyShaping returns it, and it is passed on when
	/// the cached splitter is built.
	/// </summary>
	private bool UseEncryption;
	/// <summary>
	/// Holds adjustWords; when it is false, Spacing and Indent return their defaults unchanged and
	/// GetRun skips rise and word-spacing scaling.
	/// </summary>
	private bool PdfContentEditingAdjustWordSpacing;
	private readonly bool m_forOutline;
	private double defaultLineHeight;
	/// <summary>
	/// Taken from pageContext.CurrentMatrix() in the constructor; spacing, scaling, rise and
	/// leading are all read from it.
	/// </summary>
	private readonly ITextState fragment;
	private IMatrix rectangle;
	private IMatrix fragmentRectangle;
	private IFontMetrics3 m_lineSplitter;
	private IDocumentNode3 m_lineContainerEntryFormatting;

	public ShapedTextLine(IPageContext2 pageContext, ElementBinder docIt, bool forOutline, double maxWordWidth, Dictionary<int, CoordinatePair2> additionalLineStyles, double defaultLineSpacing, rbm text, double defaultLineHeight, IMatrix fragmentRectangle, bool checkBidi, bool adjustWords, IDocumentNode3 entryFormatting)
	{
		// Only pageContext and docIt are checked here; the other arguments are stored as given.
		if (pageContext == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581117817));
		}
		if (docIt == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581117810));
		}

		this.pageContext = pageContext;
		fragment = pageContext.CurrentMatrix();
		rectangle = pageContext.__ne9ceac9640246c4a1f0fa180().__na0ef88c7ca4db1dd46be65a3();
		this.fragmentRectangle = fragmentRectangle;
		this.maxWordWidth = maxWordWidth;
		this.text = text;
		this.additionalLineStyles = additionalLineStyles;
		this.defaultLineSpacing = defaultLineSpacing;
		this.docIt = docIt;
		m_forOutline = forOutline;
		this.defaultLineHeight = defaultLineHeight;
		UseEncryption = checkBidi;
		PdfContentEditingAdjustWordSpacing = adjustWords;
		m_lineContainerEntryFormatting = entryFormatting;
	}

	public IFontMetrics3 __n59df86c6cfab63c5e55ec028()
	{
		// The splitter is built on the first call, with its last argument set to true, and the
		// same instance is returned afterwards.
		if (m_lineSplitter == null)
		{
			m_lineSplitter = ObjectFactory6.CreateDocumentPartWithOptions(pageContext, m_lineContainerEntryFormatting, docIt, m_forOutline, maxWordWidth, additionalLineStyles, text, defaultLineSpacing, defaultLineHeight, UseEncryption, true);
		}

		return m_lineSplitter;
	}

	public string Text()
	{
		return docIt.GetKey();
	}

	public int GlyphCount()
	{
		return docIt.GetElements().Count;
	}

	public bool Justify()
	{
		return m_forOutline;
	}

	public IDocumentNode3 Format()
	{
		return m_lineContainerEntryFormatting;
	}

	public double Ascent()
	{
		return fragment.GetHorizontalScaling();
	}

	public bool ApplyShaping()
	{
		return UseEncryption;
	}

	public Dictionary<int, CoordinatePair2> Overrides()
	{
		return additionalLineStyles;
	}

	public double TotalWidth()
	{
		double num = 0.0;
		// Adds each run's Fill().gybe to its scale; each pass rebuilds the runs through GetRun.
		foreach (IColorSpace item in Glyphs())
		{
			num += item.Fill().gybe + item.GetScale();
		}

		return num;
	}

	public double TotalOffset()
	{
		double num = 0.0;
		foreach (IColorSpace item in Glyphs())
		{
			num += item.Fill().Y;
		}

		return num;
	}

	public rbm Layout()
	{
		return text;
	}

	public IMatrix StartStyle()
	{
		return fragment.GetLineMatrix();
	}

	public IMatrix EndStyle()
	{
		return fragment.GetTextMatrix();
	}

	public double Spacing()
	{
		if (!PdfContentEditingAdjustWordSpacing)
		{
			return defaultLineSpacing;
		}

		// For example, default spacing 2, character spacing 1 and word spacing 50 give (2 + 1) *
		// 0.5 = 1.5.
		return (defaultLineSpacing + fragment.GetCharacterSpacing()) * (fragment.GetWordSpacing() / 100.0);
	}

	public double Indent()
	{
		if (!PdfContentEditingAdjustWordSpacing)
		{
			return defaultLineHeight;
		}

		// For example, height 1000, horizontal scaling 100 and word spacing 100 give 1000 / 1000 *
		// 100 * 1 = 100.
		return defaultLineHeight / 1000.0 * fragment.GetHorizontalScaling() * (fragment.GetWordSpacing() / 100.0);
	}

	public aapp Glyphs()
	{
		return new RunCollection(this);
	}

	public IColorSpace GetRun(int lineNr)
	{
		double spacing = 0.0;
		GlyphInfo3 glyph = docIt.GetElements()[lineNr];
		int num = glyph.__nf88ebce98bcb57e1bec81f20();
		CoordinatePair2 offset = CoordinatePair2.Origin;
		spacing = fragment.GetCharacterSpacing();
		double leading = fragment.GetLeading();
		// The override map is keyed by the glyph's code from the element, not by its index; a
		// match replaces the origin offset and has the leading subtracted from its W.
		if (Overrides().ContainsKey(num))
		{
			offset = Overrides()[num];
			offset.W -= leading;
		}

		if (PdfContentEditingAdjustWordSpacing)
		{
			spacing = fragment.GetCharacterSpacing();
			// A space gets the rise added only if the outline flag is set or the current font's
			// one-byte rules match byte 32.
			bool flag = m_forOutline;
			PdfFontWrapper fontWrapper = pageContext.CurrentMatrix().GetUserData() as PdfFontWrapper;
			if (fontWrapper != null && fontWrapper.GetFontObject() != null)
			{
				foreach (RuleSetBase.SingleByteRange range in fontWrapper.GetFontObject().GetOneByteRules())
				{
					if (range.MatchesByte(32))
					{
						flag = true;
					}
				}
			}

			// When the binder is not enabled, the character is taken from Text() at the glyph
			// index; otherwise it is the glyph's own component character.
			if (!docIt.GetEnabled())
			{
				if (Text()[lineNr] == ' ' && flag)
				{
					spacing += fragment.GetRise();
				}
			}
			else if (flag && glyph.GetComponentChar() == ' ')
			{
				spacing += fragment.GetRise();
			}

			// Both the offset's gybe and the spacing scale by word spacing as a percentage; 80
			// gives a factor of 0.8.
			offset.gybe *= fragment.GetWordSpacing() / 100.0;
			spacing *= fragment.GetWordSpacing() / 100.0;
		}

		// The character always comes from Text() at lineNr, so the binder's key must be at least
		// as long as its element list.
		return new GlyphInfo3(lineNr, num, Text()[lineNr], glyph.__n1a3bbec46ae717d3d9cebf87(), offset, spacing);
	}

	public override string ToString()
	{
		return Text();
	}

	internal sealed class RunEnumerator : IEnumerator<IColorSpace>, IEnumerator, IDisposable
	{
		private IFontMetrics3 line;
		private int index;
		private IColorSpace current;

		public RunEnumerator(IFontMetrics3 line)
		{
			this.line = line;
		}

		public bool MoveNext()
		{
			// Reset returns to index 0 but keeps the last Current until the next MoveNext.
			if (index >= line.GlyphCount())
			{
				return false;
			}

			current = line.GetRun(index);
			index++;
			return true;
		}

		public void Reset()
		{
			index = 0;
		}

		object IEnumerator.Current
		{
			get
			{
				return current;
			}
		}

		public IColorSpace Current
		{
			get
			{
				return current;
			}
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Each GetEnumerator call gives a new enumerator starting at index 0, so the collection can be
	/// walked more than once.
	/// </summary>
	internal sealed class RunCollection : aapp, IEnumerable<IColorSpace>, IEnumerable
	{
		private IFontMetrics3 line;

		public RunCollection(IFontMetrics3 line)
		{
			this.line = line;
		}

		public IEnumerator<IColorSpace> GetEnumerator()
		{
			return new RunEnumerator(line);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new RunEnumerator(line);
		}
	}
}
