/*
 * Edits the text shown by a text-showing operator. epok loads new text into a buffer, picks a font
 * that can show it, rewrites the operator's operands and re-applies underline line groups, while
 * epoz reads the current text back out. eppg can split the text at spaces into strings separated
 * by position operators. eppl measures character ranges with layout metrics that PrepareRange
 * refreshes. For SetSpacingMoveToNextLineShowText the text is the third operand, and otherwise it
 * is the first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed class TextEditOperator : TextOperatorBase
{
    public override void epok(TextFragment fragment)
    {
        this.epok(fragment, new TextEditOptions(TextEditOptions.LanguageTransformation.Default));
    }

    public override void epok(TextFragment fragment, TextEditOptions optionsTextReplace)
    {
        if (optionsTextReplace == null)
        {
            optionsTextReplace = new TextEditOptions(TextEditOptions.LanguageTransformation.Default);
        }
        List<LineGroup> list = null;
        LineGroup firstGroup = null;
        LineGroup lastGroup = null;
        // Underline groups are captured before the operands change. The first group is taken only
        // when fdga() is false, and the last is always taken. fdbp marks that they are re-applied
        // at the end.
        if (optionsTextReplace.ToAttemptGetUnderlineFromSource)
        {
            list = this.fdfy(this.fdah.cdzg());
            if (!this.fdga())
            {
                firstGroup = this.fdfw(list);
            }
            lastGroup = this.fdfx(list);
            this.fdbp = true;
        }
        TextBuffer textBuffer = new TextBuffer();
        textBuffer.cdgu(fragment.fkzn, optionsTextReplace.LanguageTransformationBehavior);
        // With the None transformation, the raw fragment text is also passed to cdgv after the
        // initial load.
        if (optionsTextReplace.LanguageTransformationBehavior == TextEditOptions.LanguageTransformation.None)
        {
            textBuffer.cdgv(fragment.fkzn);
        }
        TextRunOperand fontOperand = null;
        // A font search runs when the current font satisfies cxok but not cxow, or when fden
        // cannot build an operand for the new text with that font. Otherwise, the fontOperand from
        // fden is used as is.
        if ((this.fdal.fzir().cxok() && !this.fdal.fzir().cxow()) || !this.fden(new TextFragment(textBuffer.cdgt(), fragment.fkzo), CharacterBehavior.FontEmbeddingOff, out fontOperand))
        {
            FontSelection fontSelection = null;
            string defaultFontName = string.Empty;
            FontHolder fontHolder = this.fdal.fzir() as FontHolder;
            // For a font holder with fwfl set whose agdd info fails the cnzi check for this text,
            // a font resolved from the text is tried first, and the epoo() candidates are tried if
            // none is found.
            if (fontHolder != null && fontHolder.fwfl() && !FontResolver.cnzi(fontHolder.agdd() as ColorSpaceInfo, fragment.fkzn))
            {
                Font font = FontResolver.cnzj(textBuffer.cdgt());
                if (font != null)
                {
                    wwa.gbup(new FontArg[]
                    {
                        new FontNameProvider(font.FontName)
                    }, textBuffer.cdgt(), this.fdai, CharacterBehavior.FontEmbeddingOff, true, true, out fontOperand, out fontSelection, out defaultFontName);
                }
                else
                {
                    wwa.gbuq(this.epoo(), textBuffer.cdgt(), this.fdai, CharacterBehavior.FontEmbeddingOff, true, true, new BoolArg(true), out fontOperand, out fontSelection, out defaultFontName);
                }
            }
            // If no earlier step selected a font, the epoo() candidates are searched using the
            // behavior named in the options.
            if (fontSelection == null)
            {
                CharacterBehavior behavior = CharacterBehavior.FontEmbeddingOff;
                if (optionsTextReplace != null)
                {
                    behavior = (CharacterBehavior)optionsTextReplace.NoCharacterBehavior;
                }
                wwa.gbup(this.epoo(), textBuffer.cdgt(), this.fdai, behavior, true, true, out fontOperand, out fontSelection, out defaultFontName);
            }
            // With ThrowException, a selected font whose cxol differs from the current font's
            // stops the edit before the operands are rewritten.
            if (optionsTextReplace.NoCharacterBehavior == TextEditOptions.NoCharacterAction.ThrowException && this.fdal.fzir().cxol() != fontSelection.cxol())
            {
                throw new InvalidOperationException(this.fdgk(this.fdal.fzir(), fontSelection, fragment.fkzn));
            }
            if (this.fdal.fzir() != fontSelection)
            {
                this.fdcl(fontSelection, defaultFontName);
            }
        }
        // The first two operands of SetSpacingMoveToNextLineShowText are kept ahead of the new
        // text operand, and epoq follows the same layout.
        if (this.fdad.cebp is SetSpacingMoveToNextLineShowText)
        {
            this.fdek(new List<ContentItem>(new ContentItem[]
            {
                (ContentItem)this.fdad.cebp.gmqr()[0].adds(),
                (ContentItem)this.fdad.cebp.gmqr()[1].adds(),
                fontOperand
            }), 0.0);
        }
        else
        {
            this.fdek(new List<ContentItem>(new ContentItem[]
            {
                fontOperand
            }), 0.0);
        }
        // Underline groups are re-applied only after the new operands are in place. The first
        // group is followed by fddi(true), and the last group passes a value from its cvmx() chain
        // to fddr.
        if (this.fdbp)
        {
            if (firstGroup != null)
            {
                this.fdfv(firstGroup);
                this.fdfz(firstGroup);
                this.fddi(true);
                firstGroup = null;
            }
            if (lastGroup != null)
            {
                this.fdfz(lastGroup);
                this.fddr(lastGroup.cvmx().eqll().fzix(), true);
                lastGroup = null;
            }
        }
        this.fdex();
    }

    public override void epoq(TextRunOperand replacingOperand)
    {
        if (this.fdad.cebp is SetSpacingMoveToNextLineShowText)
        {
            this.fdek(new List<ContentItem>(new ContentItem[]
            {
                (ContentItem)this.fdad.cebp.gmqr()[0].adds(),
                (ContentItem)this.fdad.cebp.gmqr()[1].adds(),
                replacingOperand
            }), 0.0);
        }
        else
        {
            this.fdek(new List<ContentItem>(new ContentItem[]
            {
                replacingOperand
            }), 0.0);
        }
    }

    protected override void epoz()
    {
        string text = string.Empty;
        if (this.fdad.cebp.gmqr().dnfe() > 0)
        {
            ContentItem item;
            if (this.fdad.cebp is SetSpacingMoveToNextLineShowText)
            {
                item = (ContentItem)this.fdad.cebp.gmqr()[2].adds();
            }
            else
            {
                item = (ContentItem)this.fdad.cebp.gmqr()[0].adds();
            }
            // Text runs are decoded through fdel, and any other operand is read through a
            // StringOperand's ToString.
            if (item.eqhn())
            {
                text = this.fdel(item.bhzt());
            }
            else
            {
                text = ((StringOperand)this.fdad.cebp.gmqr()[(this.fdad.cebp is SetSpacingMoveToNextLineShowText) ? 2 : 0]).ToString();
            }
        }
        // Without fdbb, the text goes straight into the fdbz buffer; otherwise fdfh handles it
        // together with fdbb.
        if (this.fdbb == null)
        {
            this.fdbz().cdgv(text);
            return;
        }
        this.fdfh(this.fdbb, text);
    }

    protected override List<ContentItem> eppe(int startIndex, int endIndex)
    {
        // The range is inclusive, so start 2 and end 4 take 3 characters, while an end below start
        // gives an empty string. Both indexes must lie within the buffer text, or Substring
        // throws.
        return this.eppe(this.fdbz().cdgt().Substring(startIndex, (endIndex < startIndex) ? 0 : (endIndex - startIndex + 1)));
    }

    protected override List<ContentItem> eppe(string text)
    {
        return new List<ContentItem>(new ContentItem[]
        {
            this.fdem(text)
        });
    }

    protected override Operator eppf()
    {
        return Operator.gmqv(-1, new TextStringOperand());
    }

    internal override void eppg()
    {
        // Nothing is split when fzjn has a magnitude under 0.01.
        if (Math.Abs(this.fdal.fzjn()) < 0.01)
        {
            return;
        }
        string s = this.fdbz().cdgs();
        // cdzq and cdzr bracket the edits, and the finally block runs cdzr on early returns and on
        // exceptions.
        this.fdah.cdzq();
        try
        {
            List<KeyValuePair<double, string>> list = this.SplitWithOffsets(s, ' ');
            // Text without a space yields an empty list, so fewer than two pieces leave the
            // operator unchanged.
            if (list.Count < 2)
            {
                return;
            }
            int operatorIndex = this.fdad.cebs();
            KeyValuePair<double, string> previous = list[0];
            // The first piece replaces the current operand. Each later piece is inserted as a
            // position operator followed by a string operator, so operatorIndex advances by two
            // per piece.
            this.epoq(this.fdem(previous.Value));
            for (int i = 1; i < list.Count; i++)
            {
                KeyValuePair<double, string> current = list[i];
                double offset = current.Key;
                previous = list[i - 1];
                // The shift is the gap between consecutive piece offsets divided by fzjf().ccqq().
                // For example, offsets 0 and 12 with a divisor of 0.012 give a shift of 1000.
                double shift = offset - previous.Key;
                shift /= this.fdal.fzjf().ccqq();
                ContentItem item = this.fdad.cebp.adqf()[0].adds() as TextRunOperand;
                // fzjn is added when the operator's first operand passes fdew.
                if (item != null && this.fdew(item as SpaceItem))
                {
                    shift += this.fdal.fzjn();
                }
                this.fdah.cdzv(operatorIndex, Operator.gmqv(new TextPositionOperand(shift, 0.0)));
                operatorIndex++;
                this.fdah.cdzv(operatorIndex, Operator.gmqv(new TextStringOperand(this.fdem(current.Value))));
                operatorIndex++;
            }
        }
        finally
        {
            this.fdah.cdzr();
        }
    }

    internal override bool epou(out int index)
    {
        index = int.MaxValue;
        return false;
    }

    internal override TextOperatorBase epov(int index)
    {
        return null;
    }

    /// <summary>
    /// Splits after each separator, keeping the separator at the end of its piece, and pairs each
    /// piece with an fdeo offset. For example, "ab cd" gives (0, "ab ") and (fdeo(0, 2, true),
    /// "cd"). No empty trailing piece is added.
    /// </summary>
    private List<KeyValuePair<double, string>> SplitWithOffsets(string value, char separator)
    {
        List<KeyValuePair<double, string>> list = new List<KeyValuePair<double, string>>();
        if (value.IndexOf(separator) < 0)
        {
            return list;
        }
        double key = 0.0;
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];
            stringBuilder.Append(c);
            if (c == separator)
            {
                KeyValuePair<double, string> item = new KeyValuePair<double, string>(key, stringBuilder.ToString());
                list.Add(item);
                key = this.fdeo(0, i, true);
                stringBuilder = new StringBuilder();
            }
        }
        if (!string.IsNullOrEmpty(stringBuilder.ToString()))
        {
            KeyValuePair<double, string> item = new KeyValuePair<double, string>(key, stringBuilder.ToString());
            list.Add(item);
        }
        return list;
    }

    private void PrepareRange(int start, int end, bool includeTrailingSpacing, out int first, out int last)
    {
        // Layout metrics are rebuilt for the current text and font before any index is read.
        this.fdeq(includeTrailingSpacing).cpad(this.fdbz().cdgs(), this.fdcc().fzir(), this.fdcc().fzit());
        first = start;
        last = end;
        // A negative start is clamped to 0, and an end of int.MaxValue means the last character.
        if (first < 0)
        {
            first = 0;
        }
        if (last == int.MaxValue)
        {
            last = this.fdbz().cdgs().Length - 1;
        }
        // When cpag returns false, each operand is walked. Text runs get the font's cxos value and
        // go to fdep, which advances charIndex. Numeric operands at positions 0 and 1 with a
        // magnitude of at least 0.001 are stored through fzjo and fzii.
        if (!this.fdeq(includeTrailingSpacing).cpag(first, last))
        {
            int charIndex = 0;
            int i = 0;
            while (i < this.fdad.cebp.gmqr().dnfe())
            {
                ContentItem item = (ContentItem)this.fdad.cebp.gmqr()[i].adds();
                if (item.eqhn())
                {
                    TextRunOperand run = item.bhzt();
                    run.adbp(this.fdal.fzir().cxos());
                    this.fdep(run, ref charIndex, first, last, includeTrailingSpacing);
                }
                else if (item.eqhs())
                {
                    double value = item.apns().awls();
                    if (!(Math.Abs(value) < 0.001))
                    {
                        if (i == 0)
                        {
                            this.fdal.fzjo((float)value);
                        }
                        else if (i == 1)
                        {
                            this.fdal.fzii((float)value);
                        }
                    }
                }
                i++;
            }
        }
    }

    internal override double eppl(int start, int end, bool includeTrailingSpacing)
    {
        // Empty text measures 0 without touching the layout.
        if (this.fdbz().cdgs().Length == 0)
        {
            return 0.0;
        }
        double width = 0.0;
        double spacing = 0.0;
        int first;
        int last;
        this.PrepareRange(start, end, includeTrailingSpacing, out first, out last);
        for (int index = first; index <= last; index++)
        {
            Layout.SegmentMetrics metrics = this.fdeq(includeTrailingSpacing).cpae(index);
            width += metrics.cpai;
            // Spacing is skipped only at the caller's end, unless includeTrailingSpacing is set.
            // With end int.MaxValue, the final character's spacing still counts. For example,
            // indexes 0 to 2, each with width 5 and spacing 1, give 15 + 2 = 17 without trailing
            // spacing.
            if (index != end || includeTrailingSpacing)
            {
                spacing += metrics.cpaj;
            }
        }
        return width + spacing;
    }

    internal override double eppl(int start, int end, bool includeTrailingSpacing, out double glyphWidth, out double spacingWidth, out int spacingCount)
    {
        glyphWidth = 0.0;
        spacingWidth = 0.0;
        spacingCount = 0;
        if (this.fdbz().cdgs().Length == 0)
        {
            return 0.0;
        }
        double width = 0.0;
        double spacing = 0.0;
        int first;
        int last;
        this.PrepareRange(start, end, includeTrailingSpacing, out first, out last);
        for (int index = first; index <= last; index++)
        {
            Layout.SegmentMetrics metrics = this.fdeq(includeTrailingSpacing).cpae(index);
            width += metrics.cpai;
            if (index != end || includeTrailingSpacing)
            {
                spacing += metrics.cpaj;
                // spacingCount counts only included characters whose spacing is positive.
                if (metrics.cpaj > 0.0)
                {
                    spacingCount++;
                }
            }
        }
        double result = width + spacing;
        glyphWidth = width;
        spacingWidth = spacing;
        return result;
    }
}
