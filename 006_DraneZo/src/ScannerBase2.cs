/*
 * Reads tokens one at a time from an integer input stream, and subclasses consume characters in
 * ParseCore through the Match helpers. GetStyle records the input's current counters into the
 * shared State, calls ParseCore, and then returns either the item the subclass set or a TextSpan2
 * built from the recorded values. When ParseCore calls Fail, the loop moves on to the next token.
 * Errors are reported and the loop then continues. In the Match helpers a mismatch sets
 * IsBreakable when BacktrackLevel is above zero, and otherwise consumes one character through
 * Recover and throws.
 */
using System;

/// @cond
internal abstract class ScannerBase2 : ConfigOwner, IStyled
{
    /// <summary>
    /// GetName, GetCounterState and the position getters all delegate to this field, so they need a
    /// non-null input.
    /// </summary>
    protected internal IIntegerCollection input;

    public abstract void ParseCore();

    public ScannerBase2(IIntegerCollection _source)
    {
        input = _source;
    }

    public ScannerBase2(IIntegerCollection _source, ParseState3 _handler) : base(_handler)
    {
        input = _source;
    }

    public virtual IIntegerCollection GetInput()
    {
        return input;
    }

    public virtual void SetInput(IIntegerCollection _source)
    {
        // Setting input to null first makes Reset skip its Subtract(0) call on the outgoing
        // stream. The new stream is assigned afterwards, so Reset does not touch it either.
        input = null;
        Reset();
        input = _source;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return input.GetLabel();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ICounterState GetCounterState()
    {
        return input;
    }

    public virtual int GetPosition()
    {
        return input.GetCapacity();
    }

    public virtual int GetLine()
    {
        return input.GetSize();
    }

    public virtual int GetColumn()
    {
        return input.GetTotal();
    }

    public virtual string GetTextValue()
    {
        // Text set through SetTextValue takes priority. Otherwise the text is read from the input
        // between MarkIndex and one before the current GetColumn value.
        if (State.Text != null)
        {
            return State.Text;
        }

        return input.GetRange(State.MarkIndex, GetColumn() - 1);
    }

    public virtual void SetTextValue(string value)
    {
        State.Text = value;
    }

    public override void Reset()
    {
        base.Reset();

        if (input != null)
        {
            input.Subtract(0);
        }

        // When State is null, only the base and the input are reset. The -1 values below mark the
        // recorded positions as unset.
        if (State == null)
            return;

        State.CurrentFont   = null;
        State.Type          = 0;
        State.Channel       = 0;
        State.MarkIndex     = -1;
        State.Row           = -1;
        State.StartPosition = -1;
        State.Text          = null;
    }

    public virtual IRankedItem GetStyle()
    {
        IRankedItem tag;

        do
        {
            State.CurrentFont   = null;
            State.Channel       = 0;
            State.MarkIndex     = input.GetTotal();
            State.Row           = input.GetSize();
            State.StartPosition = input.GetCapacity();
            State.Text          = null;

            // A LookAhead of -1 ends the scan with UnsetMarker, and ParseCore is not called.
            if (input.LookAhead(1) == -1)
                return Defaults4.UnsetMarker;

            try
            {
                ParseCore();

                // If ParseCore set nothing, a span is built from the fields recorded above. If it
                // called Fail, the sentinel EmptyMarker starts the loop over. Any other item the
                // subclass set is returned as it is.
                if (State.CurrentFont == null)
                {
                    CreateResult();
                }
                else if ((object) State.CurrentFont == (object) Defaults4.EmptyMarker)
                {
                    continue;
                }

                tag = State.CurrentFont;
                break;
            }
            catch (DescribedItem2 exception1)
            {
                // This clause is listed first, so it is the one that handles DescribedItem2
                // errors. Each such error is reported and then Recover consumes one character
                // before the next attempt.
                HandleError(exception1);
                Recover(exception1);
                continue;
            }
            catch (ResolutionException exception)
            {
                // These errors are only reported; unlike the clause above, this one does not call
                // Recover.
                HandleError(exception);
                continue;
            }
        }
        while (true);

        return tag;
    }

    public void Fail()
    {
        State.CurrentFont = Defaults4.EmptyMarker;
    }

    public virtual void SetResult(IRankedItem item)
    {
        State.CurrentFont = item;
    }

    public virtual IRankedItem CreateResult()
    {
        // The span covers MarkIndex up to one before the current GetColumn value. Its rank, label
        // and depth come from StartPosition, Text and Row. SetResult stores it so that GetStyle
        // returns it.
        IRankedItem item = new TextSpan2(input, State.Type, State.Channel, State.MarkIndex,
            GetColumn() - 1);

        item.SetRank(State.StartPosition);
        item.SetLabel(State.Text);
        item.SetDepth(State.Row);
        SetResult(item);
        return item;
    }

    public virtual void MatchString(string str)
    {
        // Each matched character is consumed through Clear. On a mismatch while backtracking, the
        // method returns early and leaves the earlier characters consumed. For example, matching
        // "ab" against input "ax" consumes 'a' and then sets IsBreakable at 'x'.
        for (int i = 0; i < str.Length; i++)
        {
            if (input.LookAhead(1) != str[i])
            {
                if (State.BacktrackLevel > 0)
                {
                    State.IsBreakable = true;
                    return;
                }

                // Outside backtracking, Recover consumes the offending character before the
                // exception is thrown.
                TaggedItem tagged = new TaggedItem(str[i], input);

                Recover(tagged);
                throw tagged;
            }

            input.Clear();
            State.IsBreakable = false;
        }
    }

    public virtual void Advance()
    {
        input.Clear();
    }

    public virtual void MatchChar(int p0)
    {
        if (input.LookAhead(1) != p0)
        {
            if (State.BacktrackLevel > 0)
            {
                State.IsBreakable = true;
                return;
            }

            TaggedItem tagged = new TaggedItem(p0, input);

            Recover(tagged);
            throw tagged;
        }

        input.Clear();
        State.IsBreakable = false;
    }

    public virtual void MatchCharRange(int p0, int p1)
    {
        // The range is inclusive at both ends; for example, p0 48 and p1 57 accept 48 through 57.
        if (input.LookAhead(1) < p0 || input.LookAhead(1) > p1)
        {
            if (State.BacktrackLevel > 0)
            {
                State.IsBreakable = true;
                return;
            }

            IntRange3 range = new IntRange3(p0, p1, input);

            Recover(range);
            throw range;
        }

        input.Clear();
        State.IsBreakable = false;
    }

    public virtual void Recover(ResolutionException error)
    {
        input.Clear();
    }

    public override void HandleError(ResolutionException error)
    {
        ReportError(GetTokenNames(), error);
    }

    public override string GetErrorMessage(ResolutionException error, string[] strings)
    {
        // The checks run in order and the first matching type wins. Each message is built from
        // fixed text pieces plus FormatChar of the position, and types not listed here fall back
        // to the base message.
        string result = null;
        if (error is TaggedItem)
        {
            TaggedItem tagged = (TaggedItem) (object) error;
            result = StringDecoder2.GetString(1580709413) +
                     FormatChar(error.GetPosition()) +
                     StringDecoder2.GetString(1580706809) +
                     FormatChar(tagged.GetTag());
        }
        else if (error is DescribedItem2)
        {
            DescribedItem2 described = (DescribedItem2) (object) error;
            result = StringDecoder2.GetString(1580709577) +
                     FormatChar(described.GetPosition());
        }
        else if ((object) error is OrdinalWrapper)
        {
            OrdinalWrapper ordinal = (OrdinalWrapper) (object) error;
            result = StringDecoder2.GetString(1580709603) +
                     FormatChar(ordinal.GetPosition());
        }
        else if ((object) error is DiagnosticInfo)
        {
            DiagnosticMessage message = (DiagnosticMessage) (object) error;
            result = StringDecoder2.GetString(1580709413) +
                     FormatChar(message.GetPosition()) +
                     StringDecoder2.GetString(1580706362) +
                     message.Details?.ToString();
        }
        else if ((object) error is DiagnosticMessage)
        {
            DiagnosticMessage message = (DiagnosticMessage) (object) error;
            result = StringDecoder2.GetString(1580709413) +
                     FormatChar(message.GetPosition()) +
                     StringDecoder2.GetString(1580706362) +
                     message.Details?.ToString();
        }
        else if (error is IntRange3)
        {
            IntRange3 range = (IntRange3) (object) error;
            result = StringDecoder2.GetString(1580709413) +
                     FormatChar(range.GetPosition()) +
                     StringDecoder2.GetString(1580706362) +
                     FormatChar(range.GetStart()) +
                     StringDecoder2.GetString(1580709539) +
                     FormatChar(range.GetEnd());
        }
        else
        {
            result = base.GetErrorMessage(error, strings);
        }

        return result;
    }

    public static string FormatChar(int tmp)
    {
        string res;

        // The value -1, which LookAhead uses for end of input, gets MessageKeys.PrimaryText. Tab,
        // line feed and carriage return (9, 10 and 13) get their own text. The result is wrapped
        // in the same delimiter string on both sides.
        switch (tmp)
        {
            case -1:
                res = MessageKeys.PrimaryText;
                break;

            case 9:
                res = StringDecoder2.GetString(1580708173);
                break;

            case 10:
                res = StringDecoder2.GetString(1580709562);
                break;

            case 13:
                res = StringDecoder2.GetString(1580708164);
                break;

            default:
                // Casting to char keeps only the low 16 bits, so 0x1F600 becomes 0xF600.
                res = Convert.ToString((char) tmp);
                break;
        }

        return StringDecoder2.GetString(1580704890) + res + StringDecoder2.GetString(1580704890);
    }

    public virtual void ReportExpected(string json, int pos)
    {
        // IndexOf(1) is truncated to 16 bits through ushort. The character, GetPosition and
        // GetLine are joined with fixed separators and passed to the base as extra detail.
        char heldCh = (char) (ushort) input.IndexOf(1);
        string rangeInfo = heldCh.ToString() +
                           StringDecoder2.GetString(1580708191) +
                           GetPosition() +
                           StringDecoder2.GetString(1580706436) +
                           GetLine();

        base.ReportExpected(json, pos, rangeInfo);
    }

    public virtual void ReportUnexpected(string json, int pos)
    {
        // This builds the same detail as ReportExpected but passes it to the base's
        // unexpected-input report.
        char heldCh = (char) (ushort) input.IndexOf(1);
        string rangeInfo = heldCh.ToString() +
                           StringDecoder2.GetString(1580708191) +
                           GetPosition() +
                           StringDecoder2.GetString(1580706436) +
                           GetLine();

        base.ReportUnexpected(json, pos, rangeInfo);
    }
}
/// @endcond
