/*
 * Rewrites a text-showing operator with new text and measures its displayed characters. Execute
 * loads the text into a TextEditor, encodes it with the current font or a substitute, replaces the
 * operands, reapplies captured underlines and then commits. SetSpacingMoveToNextLineShowText keeps
 * two spacing operands ahead of its string, so Execute, ReplaceText and RefreshCurrentText all
 * branch on it. Width measuring goes through the measurer prepared in _GetCharacterExtent.
 * ApplyWordSpacing uses measured offsets to split one operator into alternating move and show
 * operators.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed class TextShowOperator : LineItem
{
    public override void Execute(TextRequest request)
    {
        this.Execute(request, new TextEditOptions(TextEditOptions.LanguageTransformation.Default));
    }

    public override void Execute(TextRequest request, TextEditOptions options)
    {
        // A null options argument falls back to the same defaults as the one-argument overload.
        if (options == null)
        {
            options = new TextEditOptions(TextEditOptions.LanguageTransformation.Default);
        }
        UnderlineMark lastUnderlineS = null, lastUnderlineE = null;
        // Underline marks are captured before the operands change and reapplied afterwards. The
        // regular underline is taken only when IsUnderlineFixed is false; the empty-text one is
        // always taken.
        if (options.ToAttemptGetUnderlineFromSource)
        {
            List<UnderlineMark> underlines = FindUnderlines(Contents.GetItems());
            if (!IsUnderlineFixed())
            {
                lastUnderlineS = GetLastUnderline(underlines);
            }

            lastUnderlineE = GetLastEmptyUnderline(underlines);

            UseSourceUnderline = true;
        }

        TextEditor editor = new TextEditor();
        editor.Load(request.Text, options.LanguageTransformationBehavior);
        // With no transformation the editor also receives the raw text after Load.
        if (options.LanguageTransformationBehavior == TextEditOptions.LanguageTransformation.None)
        {
            editor.LoadRaw(request.Text);
        }

        FontProgram encoded = null;
        // A fully embedded, non-subset font skips TryEncode and leaves encoded null until the
        // fallback block assigns it. Otherwise the fallback runs only when TryEncode fails.
        if (State.GetFont().IsEmbedded() && !State.GetFont().IsSubset() || !TryEncode(new TextRequest(editor.GetText(), request.Context), EncodingMode.ReplaceAnyway, out encoded))
        {
            FontInfo startingFont = null;
            string subsetName = string.Empty;

            CachedPageSource source = (object)State.GetFont() as CachedPageSource;
            // This path applies only to a CachedPageSource with a cached image whose embedded font
            // cannot encode the raw request text. The check uses request.Text, while encoding uses
            // the editor's text.
            if (source != null && source.IsImageCached() && !FontHelper.CanEncode((object)source.GetFontProgram() as EmbeddedFont, request.Text))
            {
                // A font found by FindFont is tried first; without one, the encoder list with
                // substitution options is used.
                Font substitute = FontHelper.FindFont(editor.GetText());
                if (substitute != null)
                {
                    TextLayoutEngine.Encode(new FontEncoding[] { new FontResourceEncoder(substitute.FontName) }, editor.GetText(), RenderState, EncodingMode.ReplaceAnyway, true, true, out encoded, out startingFont, out subsetName);
                }
                else
                {
                    TextLayoutEngine.EncodeWithFallback(GetEncoders(), editor.GetText(), RenderState, EncodingMode.ReplaceAnyway, true, true, new SubstitutionOptions(true), out encoded, out startingFont, out subsetName);
                }
            }

            // This runs when the substitute path did not run or produced no font.
            // NoCharacterBehavior is cast straight to EncodingMode, so the numeric values of the
            // two enums must line up.
            if (startingFont == null)
            {
                EncodingMode mode = (EncodingMode)options.NoCharacterBehavior;
                TextLayoutEngine.Encode(GetEncoders(), editor.GetText(), RenderState, mode, true, true, out encoded, out startingFont, out subsetName);
            }

            // Under ThrowException, ending with a font of a different name stops the edit before
            // any operand changes.
            if (options.NoCharacterBehavior == TextEditOptions.NoCharacterAction.ThrowException && State.GetFont().GetName() != startingFont.GetName())
            {
                throw new InvalidOperationException(BuildMissingFontMessage(State.GetFont(), startingFont, request.Text));
            }

            // This is a reference comparison: the font is switched whenever the encoder returned a
            // different object, even one with the same name.
            if ((object)State.GetFont() != startingFont)
            {
                ChangeFont(startingFont, subsetName);
            }
        }

        // The two spacing operands are resolved and kept ahead of the new string; any other
        // operator gets only the encoded string.
        if (Owner.CurrentOperator is SetSpacingMoveToNextLineShowText)
        {
            ReplaceOperands(new List<IPdfValue>(new IPdfValue[] {
                (IPdfValue)Owner.CurrentOperator.GetOperands()[0].ResolvedValue(),
                (IPdfValue)Owner.CurrentOperator.GetOperands()[1].ResolvedValue(),
                encoded
            }), 0.0);
        }
        else
        {
            ReplaceOperands(new List<IPdfValue>(new IPdfValue[] {
                encoded
            }), 0.0);
        }

        // Each reapplied underline is resized to the current font; the empty-underline mark also
        // restores its operator's text value.
        if (UseSourceUnderline)
        {
            if (lastUnderlineS != null)
            {
                AddUnderline(lastUnderlineS);
                UpdateUnderlineFontSize(lastUnderlineS);
                SetUnderlined(true);
                lastUnderlineS = null;
            }

            if (lastUnderlineE != null)
            {
                UpdateUnderlineFontSize(lastUnderlineE);
                SetText(lastUnderlineE.GetOperator().GetState().GetTextValue(), true);
                lastUnderlineE = null;
            }
        }
        Commit();
    }

    public override void ReplaceText(FontProgram text)
    {
        if (Owner.CurrentOperator is SetSpacingMoveToNextLineShowText)
        {
            ReplaceOperands(new List<IPdfValue>(new IPdfValue[] {
                (IPdfValue)Owner.CurrentOperator.GetOperands()[0].ResolvedValue(),
                (IPdfValue)Owner.CurrentOperator.GetOperands()[1].ResolvedValue(),
                text
            }), 0.0);
            return;
        }
        ReplaceOperands(new List<IPdfValue>(new IPdfValue[] {
            text
        }), 0.0);
    }

    protected override void RefreshCurrentText()
    {
        string lastChars = string.Empty;
        // With no operands, the editor is loaded with an empty string.
        if (Owner.CurrentOperator.GetOperands().GetCount() > 0)
        {
            IPdfValue value;
            if (Owner.CurrentOperator is SetSpacingMoveToNextLineShowText)
            {
                value = (IPdfValue)Owner.CurrentOperator.GetOperands()[2].ResolvedValue();
            }
            else
            {
                value = (IPdfValue)Owner.CurrentOperator.GetOperands()[0].ResolvedValue();
            }
            // An array operand is flattened through ExtractText; a plain string is read through
            // the ToString of the operand at the same index.
            if (value.IsArray())
            {
                lastChars = ExtractText(value.GetCatalog());
            }
            else
            {
                lastChars = ((OperandItem)Owner.CurrentOperator.GetOperands()[Owner.CurrentOperator is SetSpacingMoveToNextLineShowText ? 2 : 0]).ToString();
            }
        }

        // Without a Replacement the raw text is loaded as it is; otherwise the text is handed to
        // ApplyReplacement together with the Replacement.
        if (Replacement == null)
        {
            GetEditor().LoadRaw(lastChars);
            return;
        }
        ApplyReplacement(Replacement, lastChars);
    }

    protected override List<IPdfValue> GetOperandRange(int startIndex, int endIndex)
    {
        string content = GetEditor().GetText();
        // Both indexes are inclusive: on "Hello", 2 and 4 give "llo". An end before the start
        // gives an empty string, but the start must still lie within the text for Substring.
        return CreateOperands(content.Substring(
            startIndex,
            (endIndex < startIndex) ? 0 : (endIndex - startIndex + 1)));
    }

    protected override List<IPdfValue> CreateOperands(string parameter)
    {
        IPdfValue[] textObjects = new IPdfValue[1];
        textObjects[0] = EncodeText(parameter);
        return new List<IPdfValue>(textObjects);
    }

    protected override Operator CreateOperator()
    {
        return Operator.Create(-1, new EncodedText());
    }

    internal override void ApplyWordSpacing()
    {
        // Spacing below 0.01 in magnitude counts as none and leaves the operator untouched.
        if (Math.Abs(State.GetWordSpacing()) < 0.01)
        {
            return;
        }

        string content = GetEditor().GetDisplayText();
        // EndUpdate in finally also runs on the early return for fewer than two words.
        Contents.BeginUpdate();
        try
        {
            List<KeyValuePair<double, string>> words = _SplitStuffByCustomChar(content, ' ');
            // Text with no space gives an empty list, and "ab " gives a single entry; either way
            // nothing is split.
            if (words.Count < 2)
            {
                return;
            }

            int insertIndex = Owner.IndexInContents() + 1;
            KeyValuePair<double, string> previous = words[0];
            // The current operator keeps only the first word. Each later word is inserted after it
            // as a move-text operator followed by a show-text operator, and insertIndex advances
            // past both to keep the words in order.
            this.ReplaceText(EncodeText(previous.Value));

            for (int i = 1; i < words.Count; i++)
            {
                KeyValuePair<double, string> word = words[i];
                previous = words[i - 1];
                // The gap between the measured starts of consecutive words is divided by the font
                // size. For "ab cd", the second word's offset is MeasureText(0, 2, true) minus 0.
                double offset = word.Key - previous.Key;
                offset /= State.GetFontSettings().GetSize();

                IPdfValue lastValue = Owner.CurrentOperator.GetParameters()[0].ResolvedValue() as FontProgram;
                // If the current operator's first parameter string ends in a space, the state's
                // word spacing is added to the offset.
                if (lastValue != null && HasTrailingSpace(lastValue as PdfStringValue))
                {
                    offset += State.GetWordSpacing();
                }

                Contents.Insert(insertIndex, Operator.Create(new MoveTextOperand(offset, 0.0)));
                insertIndex++;

                Contents.Insert(insertIndex, Operator.Create(new EncodedText(EncodeText(word.Value))));
                insertIndex++;
            }
        }
        finally
        {
            Contents.EndUpdate();
        }
    }

    internal override bool TryGetMaxIndex(out int index)
    {
        // Int32.MaxValue is the value _GetCharacterExtent maps to the last character; false
        // reports that there is no bounded index.
        index = Int32.MaxValue;
        return false;
    }

    internal override LineItem GetChild(int index)
    {
        return null;
    }

    private List<KeyValuePair<double, string>> _SplitStuffByCustomChar(string content, char c)
    {
        var list = new List<KeyValuePair<double, string>>();
        // Returns an empty list when the separator does not occur at all.
        if (content.IndexOf(c) < 0)
            return list;
        double offSetStart = 0;
        StringBuilder result = new StringBuilder();

        for (int i = 0; i < content.Length; i++)
        {
            char chx = content[i];
            result.Append(chx);
            // Each segment keeps its trailing separator, and the next key becomes MeasureText over
            // characters 0 through that separator. For example, "a  b" splits into "a ", " " and
            // "b".
            if (chx == c)
            {
                KeyValuePair<double, string> pp = new KeyValuePair<double, string>(offSetStart, result.ToString());
                list.Add(pp);
                offSetStart = MeasureText(0, i, true);
                result = new StringBuilder();
            }
        }

        // Any text after the last separator forms the final segment.
        if (!string.IsNullOrEmpty(result.ToString()))
        {
            KeyValuePair<double, string> pp = new KeyValuePair<double, string>(offSetStart, result.ToString());
            list.Add(pp);
        }

        return list;
    }

    private void _GetCharacterExtent(int indexSTart, int indexEnd, bool checkIncludeStartCharCSpace, out int actualStart, out int actualEnd)
    {
        // The measurer for the given flag is prepared again on every call with the current display
        // text, font and resources.
        GetMeasurer(checkIncludeStartCharCSpace).Prepare(GetEditor().GetDisplayText(), GetCurrentState().GetFont(), GetCurrentState().GetResources());
        actualStart = indexSTart;
        actualEnd = indexEnd;

        // int.MinValue and Int32.MaxValue act as open ends, mapped to the first and last
        // character.
        if (actualStart == int.MinValue)
        {
            actualStart = 0;
        }
        if (actualEnd == Int32.MaxValue)
        {
            actualEnd = GetEditor().GetDisplayText().Length - 1;
        }

        // When the measurer lacks the range, every operand is walked. Arrays take the font's
        // encoding and are measured with a shared running position, while numbers of magnitude at
        // least 0.001 at positions 0 and 1 set word and character spacing.
        if (!GetMeasurer(checkIncludeStartCharCSpace).HasRange(actualStart, actualEnd))
        {
            int position = 0;
            for (int i = 0; i < Owner.CurrentOperator.GetOperands().GetCount(); i++)
            {
                IPdfValue value = (IPdfValue)Owner.CurrentOperator.GetOperands()[i].ResolvedValue();
                if (value.IsArray())
                {
                    FontProgram array = value.GetCatalog();
                    array.SetEncoding(State.GetFont().GetEncoding());
                    MeasureArray(array, ref position, actualStart, actualEnd, checkIncludeStartCharCSpace);
                }
                else if (value.IsNumber())
                {
                    double spacing = value.GetBaseValue().ToDouble();
                    if (!(Math.Abs(spacing) < 0.001))
                    {
                        if (i == 0)
                        {
                            State.SetWordSpacing((float)spacing);
                        }
                        else if (i == 1)
                        {
                            State.SetCharSpacing((float)spacing);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spacing after the last measured character is left out unless checkIncludeStartCharCSpace
    /// is set.
    /// </summary>
    internal override double MeasureWidth(int indexSTart, int indexEnd, bool checkIncludeStartCharCSpace)
    {
        // Empty display text measures 0 without preparing the measurer.
        if (GetEditor().GetDisplayText().Length == 0)
        {
            return 0.0;
        }

        int actualStart,
            actualEnd;

        _GetCharacterExtent(indexSTart, indexEnd, checkIncludeStartCharCSpace, out actualStart, out actualEnd);

        double lengthEx = 0;
        double totalExtra = 0;
        for (int i = actualStart; i <= actualEnd; i++)
        {
            GlyphMetrics metrics = GetMeasurer(checkIncludeStartCharCSpace).GetMetrics(i);
            lengthEx += metrics.Width;
            // Three glyphs of width 5 with spacing 1 give 15 + 2 = 17, or 18 with the flag set.
            if (i != actualEnd || checkIncludeStartCharCSpace)
            {
                totalExtra += metrics.Spacing;
            }
        }
        return lengthEx + totalExtra;
    }

    internal override double MeasureWidthDetailed(int indexSTart, int indexEnd, bool checkIncludeStartCharCSpace, out double lengthEx, out double totalExtra, out int charcountExtra)
    {
        // The out values are zeroed first so that they are set even when the text is empty.
        lengthEx = 0;
        totalExtra = 0;
        charcountExtra = 0;

        if (GetEditor().GetDisplayText().Length == 0)
        {
            return 0.0;
        }

        int actualStart, actualEnd;
        _GetCharacterExtent(indexSTart, indexEnd, checkIncludeStartCharCSpace, out actualStart, out actualEnd);

        double width = 0;
        double extra = 0;
        for (int i = actualStart; i <= actualEnd; i++)
        {
            GlyphMetrics metrics = GetMeasurer(checkIncludeStartCharCSpace).GetMetrics(i);
            width += metrics.Width;
            if (i != actualEnd || checkIncludeStartCharCSpace)
            {
                extra += metrics.Spacing;
                // charcountExtra counts only included characters whose spacing is positive;
                // negative spacing still adds to the total.
                if (metrics.Spacing > 0.0)
                {
                    charcountExtra = charcountExtra + 1;
                }
            }
        }
        double total = width + extra;
        lengthEx = width;
        totalExtra = extra;
        return total;
    }
}
