/*
 * Edits a single text-showing PDF operator. ApplyText resolves a run for new text, falling back to
 * another font when the current one cannot take it. It writes that run back as the operand,
 * keeping the word and character spacing of a spacing-and-next-line operator, and can remove
 * underline lines found beside the text. OnBeforeLayout splits text that has non-zero word spacing
 * into per-word paint operators separated by offset operators. The measuring methods sum
 * per-character metrics that PrepareMeasurement fills lazily.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class TextLineEditor : TextSegment3
{
	public override void ApplyText(NamedBuffer text)
	{
		ApplyText(text, new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default));
	}

	public override void ApplyText(NamedBuffer text, DraneZo.Text.TextEditOptions options)
	{
		// A null options argument is treated the same as the defaults used by the one-argument
		// overload.
		if (options == null)
		{
			options = new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
		}
		PathTracker firstLine = null;
		PathTracker closestLine = null;
		// Candidate lines are gathered only on request; the first line is chosen only when no
		// underline operators exist, and the closest line is always taken from the candidates.
		if (options.ToAttemptGetUnderlineFromSource)
		{
			List<PathTracker> lines = GetCandidateLines(operatorList.GetOperators(), false);
			if (!HasUnderlineOperators())
			{
				firstLine = FindFirstLine(lines);
			}
			closestLine = FindClosestLine(lines);
			isFinalized = true;
		}
		TextEditState state = new TextEditState();
		state.SetText(text.Key, options.LanguageTransformationBehavior);
		if (options.LanguageTransformationBehavior == DraneZo.Text.TextEditOptions.LanguageTransformation.None)
		{
			state.SetPrimaryText(text.Key);
		}
		SignatureKey key = null;
		// A fallback font is sought when the current font is symbolic without underline support,
		// or when no run can be resolved for the transformed text with the current font.
		if ((textState.GetFont().IsSymbolic() && !textState.GetFont().HasUnderline()) || !TryResolveRun(new NamedBuffer(state.GetTransformedText(), text.Attributes), FontFlags3.ReplaceAnyway, out key))
		{
			IFontHost font = null;
			string fontName = string.Empty;
			PdfFontWrapper fontWrapper = textState.GetFont() as PdfFontWrapper;
			// An embedded font that lacks a resource for the text is replaced first: by a font
			// loaded from the metrics cache if one is found, otherwise by the renderer providers
			// with a toggle context.
			if (fontWrapper != null && fontWrapper.IsUsingEmbeddedFont() && !FontMetricsCache.HasResource(fontWrapper.GetMetrics() as OpenTypeFont, text.Key))
			{
				ITextCursor cursor;
				DraneZo.Text.Font replacementFont = FontMetricsCache.LoadFont(state.GetTransformedText());
				if (replacementFont != null)
				{
					FontResolver8.TryProviders(new IFontLookup[] { new CachedFontLoader(replacementFont.FontName) }, state.GetTransformedText(), documentContext, FontFlags3.ReplaceAnyway, true, true, out cursor, out font, out fontName);
				}
				else
				{
					FontResolver8.TryProvidersWithContext(CreateRenderers(), state.GetTransformedText(), documentContext, FontFlags3.ReplaceAnyway, true, true, new ToggleStateValue(true), out cursor, out font, out fontName);
				}
				key = CreateSignatureKey(cursor);
			}
			// If no font was found yet, the providers are tried again using the caller's
			// no-character behaviour as the font flags.
			if (font == null)
			{
				ITextCursor fallbackCursor;
				FontFlags3 flags = (FontFlags3)options.NoCharacterBehavior;
				FontResolver8.TryProviders(CreateRenderers(), state.GetTransformedText(), documentContext, flags, true, true, out fallbackCursor, out font, out fontName);
				key = CreateSignatureKey(fallbackCursor);
			}
			// Under the throwing behaviour, any change of PostScript name aborts the edit before
			// the operand is rewritten.
			if (options.NoCharacterBehavior == DraneZo.Text.TextEditOptions.NoCharacterAction.ThrowException && textState.GetFont().GetPostScriptName() != font.GetPostScriptName())
			{
				throw new InvalidOperationException(FormatFontKey(textState.GetFont(), font, text.Key));
			}
			// The comparison is by reference, so a font run is applied only when a different font
			// object was chosen.
			if ((object)textState.GetFont() != (object)font)
			{
				ApplyFontRun(font, fontName, false);
			}
		}
		DraneZo.Operators.SetSpacingMoveToNextLineShowText spacing = operatorEntry.Operator as DraneZo.Operators.SetSpacingMoveToNextLineShowText;
		if (spacing != null)
		{
			// Aw and Ac are passed on ahead of the new key so the operator keeps its original
			// spacing.
			AppendOperands(new PdfValue[] { new PdfValue(spacing.Aw), new PdfValue(spacing.Ac), new PdfValue(key) }, 0d);
		}
		else
		{
			AppendOperands(new PdfValue[] { new PdfValue(key) }, 0d);
		}
		// isFinalized is a field, so it can already be true from an earlier call; firstLine and
		// closestLine are set only when lines were gathered in this call.
		if (isFinalized)
		{
			if (firstLine != null)
			{
				HideOverlaps(firstLine);
				RemoveLine(firstLine);
				RedrawUnderline(true);
			}
			if (closestLine != null)
			{
				SetPendingPaint(closestLine.GetContext().GetTextState().GetPaint(), true);
				RemoveLine(closestLine);
			}
		}
		ResetContent();
	}

	private static SignatureKey CreateSignatureKey(ITextCursor cursor)
	{
		string value = cursor.ReadLine();
		bool atEnd = cursor.IsAtEnd();
		IStringOps cursorState = cursor.GetState();
		// Both the object number and the generation stay null when the cursor has no PDF value.
		int? objectNumber = cursor.GetPdfValue() == null ? (int?)null : cursor.GetPdfValue().ObjectNumber();
		int? generation = cursor.GetPdfValue() == null ? (int?)null : cursor.GetPdfValue().Generation();
		return new SignatureKey(value, atEnd, cursorState, objectNumber, generation);
	}

	public override void ApplyTextObject(ITextCursor cursor)
	{
		DraneZo.Operators.SetSpacingMoveToNextLineShowText spacing = operatorEntry.Operator as DraneZo.Operators.SetSpacingMoveToNextLineShowText;
		if (spacing != null)
		{
			AppendOperands(new PdfValue[] { new PdfValue(spacing.Aw), new PdfValue(spacing.Ac), NodeConversion.FromNode(cursor) }, 0d);
			return;
		}
		AppendOperands(new PdfValue[] { NodeConversion.FromNode(cursor) }, 0d);
	}

	protected override void OnTextChanged()
	{
		string text = string.Empty;
		SignatureKey key = null;
		IChainable operand = operatorEntry.Operator.GetTextOperand() as IChainable;
		if (operand != null)
		{
			key = operand.GetValue();
		}
		if (key != null)
		{
			text = ResolveText(key);
		}
		// A different text only replaces the primary text; rendering is reapplied only when the
		// resolved text equals originalText.
		if (originalText != text)
		{
			GetCharacters().SetPrimaryText(text);
			return;
		}
		ApplyRenderedText(originalText, text);
	}

	protected override PdfValue CreateOperand(int start, int end)
	{
		// The range is inclusive, so start 2 and end 4 give length 3, and end below start gives an
		// empty string.
		int length = end >= start ? end - start + 1 : 0;
		NamedBuffer buffer = new NamedBuffer(GetCharacters().GetTransformedText().Substring(start, length));
		// The same indices are applied to the primary text, so both texts must be at least as long
		// as end + 1.
		buffer.SourceText = GetCharacters().GetPrimaryText().Substring(start, length);
		return new PdfValue(CreateRun(buffer));
	}

	protected override DraneZo.Operator CreateShowOperator()
	{
		return DraneZo.Operator.Create(-1, new TextPainter2());
	}

	internal override void OnBeforeLayout()
	{
		// Word spacing whose magnitude is below 0.01 needs no per-word split.
		if (Math.Abs(textState.GetWordSpacing()) < 0.01)
		{
			return;
		}
		string text = GetCharacters().GetPrimaryText();
		operatorList.BeginUpdate();
		try
		{
			List<KeyValuePair<double, string>> words = SplitWords(text, ' ');
			if (words.Count < 2)
			{
				// Returning here still runs EndUpdate in the finally block.
				return;
			}
			int index = operatorEntry.GetIndex();
			// The current operator is rewritten to paint only the first word; each later word is
			// inserted as an offset operator followed by a paint operator.
			ApplyTextObject(NodeConversion.ToFieldTarget(CreateRun(words[0].Value), documentContext));
			for (int i = 1; i < words.Count; i++)
			{
				KeyValuePair<double, string> word = words[i];
				// The offset is the gap between the starting positions of consecutive words,
				// scaled by ComputeScaledHeight, with the word spacing added for escaped keys when
				// IsSpaceAdjusted holds.
				double offset = word.Key - words[i - 1].Key;
				offset = ComputeScaledHeight(offset);
				SignatureKey key = operatorEntry.Operator.GetTextOperand() is IChainable ? ((IChainable)operatorEntry.Operator.GetTextOperand()).GetValue() : null;
				if (key != null && key.IsEscaped && IsSpaceAdjusted())
				{
					offset += textState.GetWordSpacing();
				}
				operatorList.Insert(index, DraneZo.Operator.Create(new TextOffsetOperation(offset, 0d)));
				index++;
				SignatureKey run = CreateRun(word.Value);
				operatorList.Insert(index, DraneZo.Operator.Create(new TextPainter2(run)));
				index++;
			}
		}
		finally
		{
			operatorList.EndUpdate();
		}
	}

	internal override bool TryGetCharIndices(out List<int> indices)
	{
		indices = null;
		return false;
	}

	internal override TextSegment3 CreateSubSegment(int index)
	{
		return null;
	}

	private List<KeyValuePair<double, string>> SplitWords(string text, char separator)
	{
		List<KeyValuePair<double, string>> words = new List<KeyValuePair<double, string>>();
		// Text without a separator yields an empty list, so OnBeforeLayout leaves it whole.
		if (text.IndexOf(separator) < 0)
		{
			return words;
		}
		double position = 0d;
		StringBuilder current = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];
			current.Append(ch);
			// Each separator stays at the end of its word. For "ab cd", the first word is (0, "ab
			// "), and "cd" starts at the measured width of indices 0 to 2.
			if (ch == separator)
			{
				words.Add(new KeyValuePair<double, string>(position, current.ToString()));
				position = MeasureWidth(0, i, true);
				current.Clear();
			}
		}
		// A trailing separator leaves nothing pending, so "ab " produces only one word.
		if (!string.IsNullOrEmpty(current.ToString()))
		{
			words.Add(new KeyValuePair<double, string>(position, current.ToString()));
		}
		return words;
	}

	private void PrepareMeasurement(int start, int end, bool includeLast, out int first, out int last)
	{
		GetMeasurements(includeLast).Configure(GetCharacters().GetPrimaryText(), GetGraphicsState().GetFont(), GetGraphicsState().GetFontSize());
		first = start;
		last = end;
		// A negative start clamps to 0, and int.MaxValue as end means the last character.
		if (first < 0)
		{
			first = 0;
		}
		if (last == int.MaxValue)
		{
			last = GetCharacters().GetPrimaryText().Length - 1;
		}
		// Glyphs are measured only when the cache lacks entries for the clamped range.
		if (!GetMeasurements(includeLast).HasAllEntries(first, last))
		{
			int glyphIndex = 0;
			DraneZo.Operators.SetSpacingMoveToNextLineShowText spacing = operatorEntry.Operator as DraneZo.Operators.SetSpacingMoveToNextLineShowText;
			if (spacing != null)
			{
				if (Math.Abs(spacing.Aw) < 0.001)
				{
					textState.SetWordSpacing((float)spacing.Aw);
				}
				if (Math.Abs(spacing.Ac) < 0.001)
				{
					textState.SetCharacterSpacing((float)spacing.Ac);
				}
			}
			IChainable operand = operatorEntry.Operator.GetTextOperand() as IChainable;
			SignatureKey key = null;
			if (operand != null)
			{
				key = operand.GetValue();
			}
			if (key != null)
			{
				ITextCursor cursor = NodeConversion.ToFieldTarget(key, documentContext);
				cursor.SetState(textState.GetFont().GetTextLayout());
				MeasureGlyphs(cursor, ref glyphIndex, first, last, includeLast);
			}
		}
	}

	internal override double MeasureWidth2(int start, int end, bool includeLast)
	{
		if (GetCharacters().GetPrimaryText().Length == 0)
		{
			return 0d;
		}
		int first, last;
		PrepareMeasurement(start, end, includeLast, out first, out last);
		double ascent = 0d;
		double descent = 0d;
		for (int i = first; i <= last; i++)
		{
			GlyphCache2.CharacterMetrics metrics = GetMeasurements(includeLast).GetEntry(i);
			ascent += metrics.Ascent;
			// The check uses the unclamped end, so when end is int.MaxValue the Descent of every
			// entry is added.
			if (i != end || includeLast)
			{
				descent += metrics.Descent;
			}
		}
		return ascent + descent;
	}

	internal override double MeasureWidthDetailed(int start, int end, bool includeLast, out double ascent, out double descent, out int spacedCount)
	{
		ascent = 0d;
		descent = 0d;
		spacedCount = 0;
		// The out values are zeroed first, so empty text reports zeros for all of them.
		if (GetCharacters().GetPrimaryText().Length == 0)
		{
			return 0d;
		}
		int first, last;
		PrepareMeasurement(start, end, includeLast, out first, out last);
		double ascentSum = 0d;
		double descentSum = 0d;
		for (int i = first; i <= last; i++)
		{
			GlyphCache2.CharacterMetrics metrics = GetMeasurements(includeLast).GetEntry(i);
			ascentSum += metrics.Ascent;
			if (i != end || includeLast)
			{
				descentSum += metrics.Descent;
				// Only included entries with a positive Descent are counted in spacedCount.
				if (metrics.Descent > 0d)
				{
					spacedCount++;
				}
			}
		}
		ascent = ascentSum;
		descent = descentSum;
		return ascentSum + descentSum;
	}
}
