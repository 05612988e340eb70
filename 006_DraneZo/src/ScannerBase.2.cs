/*
 * Base for character scanners: a subclass's Run consumes characters through the Match methods, and
 * NextToken calls Run repeatedly, skipping ignored tokens and reported errors, until it has a
 * token or reaches end of input. Per-token bookkeeping lives in the shared state object, which
 * NextToken resets before each attempt and which Emit, GetText and the Match methods read or
 * write. A match failure either throws a recorded error or, when state.EndIndex is positive, only
 * sets state.IsMatched to true.
 */
using System;
using System.Runtime.CompilerServices;

internal abstract class ScannerBase : RecognizerBase, IInfoProvider
{
	protected internal IIndexedCollectionView reader;

	#region Abstract Methods
	public abstract void Run();
	#endregion //Abstract Methods

	public ScannerBase(IIndexedCollectionView streamReader)
	{
		this.reader = streamReader;
	}

	public ScannerBase(IIndexedCollectionView streamReader, ScanState state) : base(state)
	{
		this.reader = streamReader;
	}

	public virtual IIndexedCollectionView GetReader()
	{
		ScannerBase p = this;
		return p.reader;
	}

	public virtual void SetReader(IIndexedCollectionView readerExt)
	{
        // Clearing the field first keeps Reset from calling Skip on the outgoing reader; the new
        // reader is assigned only after the state has been cleared.
        this.reader = null;
        this.Reset();
        this.reader = readerExt;
	}

	[SpecialName]
	public override string GetName()
	{
		ScannerBase p = this;
		return p.reader.GetName();
	}	
	
	[SpecialName]
	public override IIndexCursor Reader()
	{
		ScannerBase p = this;
		return p.reader;
	}	
	
	public virtual int GetPosition()
	{
		ScannerBase p = this;
		return p.reader.GetPosition();
	}	
	
	public virtual int GetLine()
	{
		ScannerBase p = this;
		return p.reader.GetLine();
	}	
	
	public virtual int GetColumn()
	{
		ScannerBase p = this;
		return p.reader.GetSize();
	}
	
	public virtual string GetText()
	{
		ScannerBase p = this;
		// Text set through SetText takes precedence over the text taken from the reader between
		// LastSlot and GetColumn() minus one.
		if (p.state.Label != null)
		{
			ScannerBase q = this;
			return q.state.Label;
		}

		return p.reader.Substring(state.LastSlot, GetColumn() - 1);
	}

	public virtual void SetText(string value)
	{
		this.state.Label = value;
	}

	public override void Reset()
	{
        base.Reset();
		if (this.reader != null)
		{
            reader.Skip(0);
		}			

        if (this.state == null)
        {
            return;
        }
		
        // Slot, column and line use -1 as their unset value, while Offset and Depth start at 0.
        state.Source = null;
        state.Offset = 0;
        state.Depth = 0;
        state.LastSlot = -1;
        state.ColumnNumber = -1;
        state.LineNumber = -1;
        state.Label = null;
    }

	public virtual IBoxMetrics NextToken()
    {
        IBoxMetrics token;
		
        while (true)
		{
            this.state.Source = null;
            this.state.Depth = 0;
            // The start slot comes from the reader's GetSize, which GetColumn also reads later, so
            // Emit and GetText span from here to the then-current size minus one.
            this.state.LastSlot = this.reader.GetSize();
            this.state.ColumnNumber = this.reader.GetLine();
            this.state.LineNumber = this.reader.GetPosition();
            this.state.Label = null;

            // A -1 from the reader marks end of input and returns the shared end token without
            // calling Run.
            if (this.reader.ReadInt(1) == -1)
            {
                return Defaults.EndToken;
            }

            try
            {
                this.Run();
                // If Run neither emitted a token nor called MarkIgnored, a token is built from the
                // recorded bounds; the ignore marker is compared by reference and restarts the
                // loop.
                if (this.state.Source == null)
                {
                    this.Emit();
                }
                else if ((object)this.state.Source == (object)Defaults.EmptyTerm)
                {
                    continue;
                }

				token = this.state.Source;
            }
            catch (NamedLocation exc)
            {
                // This clause sits before the general ErrorBase2 one and, besides reporting, calls
                // RecordError, which here clears the reader before the next attempt; other errors
                // are only reported.
                this.HandleError(exc);
                this.RecordError(exc);
                continue;
            }
            catch (ErrorBase2 tke)
            {
                this.HandleError(tke);
                continue;
            }
            
            break;
        }

        return token;
    }

    public void MarkIgnored()
	{
		this.state.Source = Defaults.EmptyTerm;
	}

    public virtual void Emit(IBoxMetrics token)
	{
		this.state.Source = token;
	}

    public virtual IBoxMetrics Emit()
	{
		// The IntBound takes the reader, Offset, Depth, the start slot and the end, and then
		// receives the line, label and column captured in state.
		IBoxMetrics result = new IntBound(this.reader, this.state.Offset, state.Depth, state.LastSlot, GetColumn() - 1);
		result.SetLine(this.state.LineNumber);
		result.SetText(this.state.Label);
		result.SetColumn(this.state.ColumnNumber);
        this.Emit(result);
		return result;
	}

    public virtual void MatchText(string str)
	{
		for(int i = 0; i < str.Length; i++)
		{
			if (this.reader.ReadInt(1) != str[i])
			{
				// With a positive EndIndex the first mismatch ends matching silently and leaves
				// IsMatched true, so true means a failed match; IsMatched is reset to false after
				// each matched character.
				if (this.state.EndIndex > 0)
				{
					this.state.IsMatched = true;
					return;
				}

                MismatchedCharError exc = new MismatchedCharError((int)str[i], this.reader);
				this.RecordError(exc);
				throw exc;
			}

			this.reader.Clear();
			this.state.IsMatched = false;
		}
	}

	public virtual void Advance()
	{
		this.reader.Clear();
	}

	public virtual void MatchChar(int ch)
	{
		if (this.reader.ReadInt(1) != ch)
		{
            if (this.state.EndIndex > 0)
			{
				this.state.IsMatched = true;
				return;
			}

			MismatchedCharError exc = new MismatchedCharError(ch, this.reader);
			this.RecordError(exc);
			throw exc;
		}
		this.reader.Clear();
		this.state.IsMatched = false;
	}

	public virtual void MatchRange(int a, int b)
	{
		// Both bounds are inclusive: with a as '0' and b as '9', '5' passes and ':' fails.
		if (this.reader.ReadInt(1) < a || this.reader.ReadInt(1) > b)
		{
			if (this.state.EndIndex > 0)
			{
				this.state.IsMatched = true;
				return;
			}

			CharRangeError exc = new CharRangeError(a, b, this.reader);
			this.RecordError(exc);
			throw exc;
		}
		this.reader.Clear();
		this.state.IsMatched = false;
	}

	public virtual void RecordError(ErrorBase2 exc)
	{
		ScannerBase p = this;
		p.reader.Clear();
	}

	public override void HandleError(ErrorBase2 exc)
	{
		ScannerBase p = this;
		p.DisplayError(p.GetTokenNames(), exc);
	}

	public override string DescribeError(ErrorBase2 exc, string[] stateStack)
	{
		if (exc is MismatchedCharError)
		{
			MismatchedCharError ise = (MismatchedCharError)exc;
			return StringTable5.Lookup(-844752946) + QuoteChar(exc.GetChar()) + StringTable5.Lookup(-844756334) + QuoteChar(ise.GetExpected());
		}
        else if (exc is NamedLocation)
		{
			NamedLocation ihe = (NamedLocation)exc;
			return StringTable5.Lookup(-844752926) + QuoteChar(ihe.GetChar());
		}
        else if (exc is UnexpectedCharError)
		{
			UnexpectedCharError ibe = (UnexpectedCharError)exc;
			return StringTable5.Lookup(-844753016) + QuoteChar(ibe.GetChar());
		}
        else if (exc is ExcludedCharSetError)
		{
			// ExcludedCharSetError is tested before CharSetError and read through a CharSetError
			// cast; a null Expected adds nothing to the message.
			CharSetError ice = (CharSetError)exc;
			return StringTable5.Lookup(-844752946) + QuoteChar(ice.GetChar()) + StringTable5.Lookup(-844756001) + ice.Expected?.ToString();
		}
		else if (exc is CharSetError)
		{
			CharSetError ihe = (CharSetError)exc;
			return StringTable5.Lookup(-844752946) + QuoteChar(ihe.GetChar()) + StringTable5.Lookup(-844756001) + ihe.Expected?.ToString();
		}
        else if (exc is CharRangeError)
		{
			CharRangeError imt = (CharRangeError)exc;
			return StringTable5.Lookup(-844752946) + QuoteChar(imt.GetChar()) + StringTable5.Lookup(-844756001) + QuoteChar(imt.GetLow()) + StringTable5.Lookup(-844754872) + QuoteChar(imt.GetHigh());
		}
		else
		{
			return base.DescribeError(exc, stateStack);
		}
	}	
    
	/// <summary>
	/// -1 (the end-of-input value), newline, tab and carriage return get looked-up names, and any
	/// other code is cast to a char; the result sits between two copies of one delimiter string, so
	/// 65 yields A inside those delimiters.
	/// </summary>
	public static string QuoteChar(int ch)
	{
		string text;
		if (ch == -1)
		{
			text = StringTable5.Lookup(-844756043);
		}
		else if (ch == 10)
		{
			text = StringTable5.Lookup(-844754849);
		}
		else if (ch == 9)
		{
			text = StringTable5.Lookup(-844754842);
		}
		else if (ch == 13)
		{
			text = StringTable5.Lookup(-844754835);
		}
		else
		{
            text = Convert.ToString((char)ch);
		}

		return StringTable5.Lookup(-844757569) + text + StringTable5.Lookup(-844757569);
	}

	public virtual void TraceEnter(string ruleName, int ruleIndex)
	{
		// The traced input symbol joins the next character from LookAhead(1), the position and the
		// line.
		string inputSymbol = ((char)this.reader.LookAhead(1)).ToString() + StringTable5.Lookup(-844754828) + GetPosition() + StringTable5.Lookup(-844756051) + GetLine();
		base.TraceEnter(ruleName, ruleIndex, inputSymbol);
	}

	public virtual void ReportExpectedChar(string ruleName, int ruleIndex)
	{
		string inputSymbol = ((char)this.reader.LookAhead(1)).ToString() + StringTable5.Lookup(-844754828) + GetPosition() + StringTable5.Lookup(-844756051) + GetLine();
		base.ReportExpectedChar(ruleName, ruleIndex, inputSymbol);
	}
}
