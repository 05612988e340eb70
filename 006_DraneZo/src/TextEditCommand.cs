/*
 * Rewrites the text of the current text-showing operator in a PDF content stream and measures its
 * glyphs. ReplaceText encodes new text in the current font or in a newly selected one, swaps the
 * operator's operands, and reapplies underline and color taken from nearby fragments.
 * ApplyWordSpacing splits word-spaced text into positioned operators. MeasureWidth sums glyph
 * metrics that PrepareMetrics fills on demand.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;
internal sealed class TextEditCommand : TextCommandBase
{
	public override void ReplaceText(TextRun textRun)
	{
		ReplaceText(textRun, new TextEditOptions(TextEditOptions.LanguageTransformation.Default));
	}

	public override void ReplaceText(TextRun textRun, TextEditOptions options)
	{
		// Null options become the defaults, so options is non-null for the rest of the method.
		if (options == null)
		{
			options = new TextEditOptions(TextEditOptions.LanguageTransformation.Default);
		}
		TextFragment underlineFragment = null;
		TextFragment styleFragment = null;
		// Underline and color come from fragments near the current operator. The underline is
		// searched only when it is not already handled, and sourceStyleApplied gates the later
		// styling step.
		if (options.ToAttemptGetUnderlineFromSource)
		{
			List<TextFragment> fragments = CollectNearbyFragments(ContentStream.GetOperators(), false);
			if (!IsUnderlineHandled())
			{
				underlineFragment = FindUnderlineFragment(fragments);
			}
			styleFragment = FindStyleFragment(fragments);
			sourceStyleApplied = true;
		}
		TextFragmentBuilder builder = new TextFragmentBuilder();
		builder.Load(textRun.Text, options.LanguageTransformationBehavior);
		if (options.LanguageTransformationBehavior == TextEditOptions.LanguageTransformation.None)
		{
			builder.SetSourceText(textRun.Text);
		}
		TextSegment segment = null;
		// A font is selected when the current one is embedded in full rather than as a subset, or
		// when it cannot encode the text. In the first case TryEncode is skipped, so segment comes
		// only from font selection.
		if ((GraphicsState.GetFont().IsEmbedded() && !GraphicsState.GetFont().IsSubset()) || !TryEncode(new TextRun(builder.GetText(), textRun.Mode), CharacterBehavior.ReplaceAnyway, out segment))
		{
			FontInfo font = null;
			string text = string.Empty;
			TextState textState = GraphicsState.GetFont() as TextState;
			// A Type3-glyph font that cannot encode the text yields to a matching standard font,
			// or, failing that, to a fallback search over the font sources.
			if (textState != null && textState.HasType3Glyphs() && !FontMatcher.CanEncode(textState.GetResource() as FontResource, textRun.Text))
			{
				Font standardFont = FontMatcher.FindStandardFont(builder.GetText());
				if (standardFont != null)
				{
					TextReplacer.SelectFont(new FontSource[1] { new FontNameSource(standardFont.FontName) }, builder.GetText(), resources, CharacterBehavior.ReplaceAnyway, true, true, out segment, out font, out text);
				}
				else
				{
					TextReplacer.SelectFontWithFallback(GetFontSources(), builder.GetText(), resources, CharacterBehavior.ReplaceAnyway, true, true, new FallbackFontOption(true), out segment, out font, out text);
				}
			}
			if (font == null)
			{
				CharacterBehavior behavior = CharacterBehavior.ReplaceAnyway;
				if (options != null)
				{
					behavior = (CharacterBehavior)options.NoCharacterBehavior;
				}
				TextReplacer.SelectFont(GetFontSources(), builder.GetText(), resources, behavior, true, true, out segment, out font, out text);
			}
			// In throw mode, ending up with a font of a different name counts as missing
			// characters.
			if (options.NoCharacterBehavior == TextEditOptions.NoCharacterAction.ThrowException && GraphicsState.GetFont().GetName() != font.GetName())
			{
				throw new InvalidOperationException(BuildMissingCharactersMessage(GraphicsState.GetFont(), font, textRun.Text));
			}
			if (GraphicsState.GetFont() != font)
			{
				ChangeFont(font, text, false);
			}
		}
		// The spacing operator keeps its word and character spacing operands ahead of the new
		// segment; other operators get the segment as their sole operand.
		if (CurrentOperator.Current is SetSpacingMoveToNextLineShowText spacingOperator)
		{
			SetOperands(new List<PdfOperand> { spacingOperator.WordSpacingOperand, spacingOperator.CharacterSpacingOperand, segment }, 0d);
		}
		else
		{
			SetOperands(new List<PdfOperand> { segment }, 0d);
		}
		// Each source fragment is removed once its underline or color has been applied to this
		// operator.
		if (sourceStyleApplied)
		{
			if (underlineFragment != null)
			{
				ApplyUnderline(underlineFragment);
				RemoveFragment(underlineFragment);
				RefreshUnderline(true);
			}
			if (styleFragment != null)
			{
				ApplyColor(styleFragment.GetSegment().GetState().GetColor(), true);
				RemoveFragment(styleFragment);
			}
		}
		Complete();
	}

	public override void ReplaceSegment(TextSegment segment)
	{
		if (CurrentOperator.Current is SetSpacingMoveToNextLineShowText spacingOperator)
		{
			SetOperands(new List<PdfOperand> { spacingOperator.WordSpacingOperand, spacingOperator.CharacterSpacingOperand, segment }, 0d);
		}
		else
		{
			SetOperands(new List<PdfOperand> { segment }, 0d);
		}
	}

	protected override void ReadCurrentText()
	{
		string text = string.Empty;
		PdfOperand operand = null;
		TextOperatorState state = CurrentOperator.Current.GetState() as TextOperatorState;
		if (state != null)
		{
			operand = state.GetTextOperand();
		}
		if (operand != null)
		{
			if (operand.IsEncoded())
			{
				text = DecodeText(operand.GetRawValue());
			}
			else
			{
				text = operand.ToString();
			}
		}
		// Changed text only replaces the builder's source text; UpdateText runs only when
		// originalText and the text just read are equal.
		if (originalText != text)
		{
			GetBuilder().SetSourceText(text);
			return;
		}
		UpdateText(originalText, text);
	}

	protected override List<PdfOperand> CreateOperands(int start, int end)
	{
		// The range is inclusive: start 2 and end 4 take 3 characters, and an end before the start
		// gives an empty run. The source text is cut with the same range.
		int length = ((end >= start) ? (end - start + 1) : 0);
		TextRun textRun = new TextRun(GetBuilder().GetText().Substring(start, length));
		textRun.SourceText = GetBuilder().GetSourceText().Substring(start, length);
		return CreateOperands(textRun);
	}

	protected override List<PdfOperand> CreateOperands(TextRun textRun)
	{
		PdfOperand[] operands = new PdfOperand[1];
		operands[0] = EncodeText(textRun);
		return new List<PdfOperand>(operands);
	}

	protected override Operator CreateEmptyOperator()
	{
		return Operator.Create(-1, new StringOperand());
	}

	internal override void ApplyWordSpacing()
	{
		// Word spacing below 0.01 in magnitude is ignored.
		if (Math.Abs(GraphicsState.GetWordSpacing()) < 0.01)
		{
			return;
		}
		string text = GetBuilder().GetSourceText();
		// EndUpdate in the finally block still runs on the early return for fewer than two words.
		ContentStream.BeginUpdate();
		try
		{
			List<KeyValuePair<double, string>> words = SplitWithOffsets(text, ' ');
			if (words.Count < 2)
			{
				return;
			}
			int position = CurrentOperator.GetIndex() + 1;
			// The first word stays in the current operator. Each later word adds a number operator
			// holding its shift and then a string operator, inserted in order right after it.
			ReplaceSegment(EncodeText(words[0].Value));
			for (int i = 1; i < words.Count; i++)
			{
				// The shift is the width between consecutive word starts; e.g. offsets 0 and 30
				// give 30 before conversion to text space. Word spacing is added when the operand
				// carries it.
				double shift = words[i].Key - words[i - 1].Key;
				shift = ToTextSpace(shift);
				PdfOperand operand = (CurrentOperator.Current.GetState() as TextOperatorState).GetTextOperand();
				if (operand != null && HasWordSpacing(operand as SpacingOperand))
				{
					shift += GraphicsState.GetWordSpacing();
				}
				ContentStream.Insert(position, Operator.Create(new NumberOperand(shift, 0d)));
				position++;
				ContentStream.Insert(position, Operator.Create(new StringOperand(EncodeText(words[i].Value))));
				position++;
			}
		}
		finally
		{
			ContentStream.EndUpdate();
		}
	}

	internal override bool TryGetSplitPositions(out List<int> positions)
	{
		// This command never splits: it reports no positions, and Split returns null.
		positions = null;
		return false;
	}

	internal override TextCommandBase Split(int index)
	{
		return null;
	}

	private List<KeyValuePair<double, string>> SplitWithOffsets(string text, char separator)
	{
		List<KeyValuePair<double, string>> list = new List<KeyValuePair<double, string>>();
		if (text.IndexOf(separator) < 0)
		{
			return list;
		}
		double offset = 0.0;
		StringBuilder stringBuilder = new StringBuilder();
		// Each word keeps its trailing separator, and the next word starts at the width through
		// that separator: "ab cd" gives "ab " at 0 and "cd" at GetWidth(0, 2, true). Text with no
		// separator yields an empty list, and a trailing separator adds no empty word.
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			stringBuilder.Append(c);
			if (c == separator)
			{
				KeyValuePair<double, string> item = new KeyValuePair<double, string>(offset, stringBuilder.ToString());
				list.Add(item);
				offset = GetWidth(0, i, true);
				stringBuilder = new StringBuilder();
			}
		}
		if (!string.IsNullOrEmpty(stringBuilder.ToString()))
		{
			KeyValuePair<double, string> item = new KeyValuePair<double, string>(offset, stringBuilder.ToString());
			list.Add(item);
		}
		return list;
	}

	private void PrepareMetrics(int start, int end, bool includeLast, out int first, out int last)
	{
		GetMetrics(includeLast).Prepare(GetBuilder().GetSourceText(), GetCurrentState().GetFont(), GetCurrentState().GetFontSize());
		first = start;
		last = end;
		// A negative start is clamped to 0, and int.MaxValue as end means the last source
		// character. Measuring then runs only for a range that is not yet measured.
		if (first < 0)
		{
			first = 0;
		}
		if (last == int.MaxValue)
		{
			last = GetBuilder().GetSourceText().Length - 1;
		}
		if (!GetMetrics(includeLast).IsMeasured(first, last))
		{
			int position = 0;
			SetSpacingMoveToNextLineShowText spacingOperator = CurrentOperator.Current as SetSpacingMoveToNextLineShowText;
			if (spacingOperator != null)
			{
				// Only spacing values of at least 0.001 in magnitude are copied into the graphics state.
				if (Math.Abs(spacingOperator.Aw) >= 0.001)
				{
					GraphicsState.SetWordSpacing((float)spacingOperator.Aw);
				}
				if (Math.Abs(spacingOperator.Ac) >= 0.001)
				{
					GraphicsState.SetCharacterSpacing((float)spacingOperator.Ac);
				}
			}
			TextSegment segment = (CurrentOperator.Current.GetState() as TextOperatorState).GetTextOperand() as TextSegment;
			if (segment != null)
			{
				segment.SetFont(GraphicsState.GetFont().GetFontResource());
				Measure(segment, ref position, first, last, includeLast);
			}
		}
	}

	internal override double MeasureWidth(int start, int end, bool includeLast)
	{
		if (GetBuilder().GetSourceText().Length == 0)
		{
			return 0.0;
		}
		PrepareMetrics(start, end, includeLast, out var first, out var last);
		double width = 0.0;
		double spacing = 0.0;
		for (int i = first; i <= last; i++)
		{
			TextMetrics.GlyphMetrics glyphMetrics = GetMetrics(includeLast).GetGlyph(i);
			width += glyphMetrics.Width;
			// Spacing after the last glyph counts only when includeLast is set; e.g. three glyphs
			// of width 5 with spacing 1 give 15 + 2 = 17 without it.
			if (i != last || includeLast)
			{
				spacing += glyphMetrics.Spacing;
			}
		}
		return width + spacing;
	}

	internal override double MeasureWidth(int start, int end, bool includeLast, out double box, out double glyph, out int count)
	{
		// Outputs are zeroed first, so empty text returns zeros. Box is the summed widths, glyph
		// the summed spacings, and count the number of glyphs whose counted spacing is positive.
		box = 0.0;
		glyph = 0.0;
		count = 0;
		if (GetBuilder().GetSourceText().Length == 0)
		{
			return 0.0;
		}
		PrepareMetrics(start, end, includeLast, out var first, out var last);
		double width = 0.0;
		double spacing = 0.0;
		for (int i = first; i <= last; i++)
		{
			TextMetrics.GlyphMetrics glyphMetrics = GetMetrics(includeLast).GetGlyph(i);
			width += glyphMetrics.Width;
			if (i != last || includeLast)
			{
				spacing += glyphMetrics.Spacing;
				if (glyphMetrics.Spacing > 0.0)
				{
					count++;
				}
			}
		}
		double result = width + spacing;
		box = width;
		glyph = spacing;
		return result;
	}
}
