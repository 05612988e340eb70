/*
 * Base for a character scanner that reads an ICounterSet and produces Token2 values one at a time.
 * Each GetPattern pass records the token's start in the shared state and then calls the subclass's
 * Parse, which consumes input through MatchChar, MatchString, MatchRange and Advance. GetPattern
 * then takes the token Parse set, builds one with CreateToken, or loops again when SkipToken
 * marked it. A failed match either sets state.failed, when state.position is above 0, or throws.
 * Thrown errors are reported through HandleError and GetErrorMessage.
 */
using System;

internal abstract class ScannerBase : IScannerOwner, INamedPattern
{
	protected internal ICounterSet source;

	public abstract void Parse();

	public ScannerBase(ICounterSet reader)
	{
		this.source = reader;
	}

	public ScannerBase(ICounterSet reader, ParserState3 parserState) : base(parserState)
	{
		this.source = reader;
	}

	public virtual ICounterSet GetSource()
	{
		return this.source;
	}

	public virtual void SetSource(ICounterSet reader)
	{
		// Clearing source first keeps Reset from calling Decrement(0) on the old input before the
		// new one is attached.
		this.source = null;
		this.Reset();
		this.source = reader;
	}

	public override string GetPatternName()
	{
		return this.source.GetLabel();
	}

	public override IRowCounter GetInput()
	{
		return this.source;
	}

	public virtual int GetStartPosition()
	{
		return this.source.Line;
	}

	public virtual int GetLineNumber()
	{
		return this.source.Column;
	}

	public virtual int GetColumn()
	{
		return this.source.GetTotal();
	}

	public virtual string GetMatchedText()
	{
		if (this.state.text != null)
		{
			return this.state.text;
		}
		// With no override text, the slice runs from state.startIndex to GetColumn() − 1, which is
		// source.GetTotal() − 1. For example, a start of 10 with the total now at 13 gives 10 to
		// 12.
		return this.source.Slice(this.state.startIndex, this.GetColumn() - 1);
	}

	public virtual void SetMatchedText(string value)
	{
		this.state.text = value;
	}

	public override void Reset()
	{
		base.Reset();
		if (this.source != null)
		{
			this.source.Decrement(0);
		}
		if (this.state == null)
		{
			return;
		}
		this.state.token = null;
		this.state.column = 0;
		this.state.channel = 0;
		this.state.startIndex = -1;
		this.state.startLine = -1;
		this.state.start = -1;
		this.state.text = null;
	}

	public virtual Token2 GetPattern()
	{
		Token2 token;
		while (true)
		{
			// Each pass clears the token and records where the next one starts: startIndex from
			// GetTotal(), startLine from source.Column, and start from source.Line. CreateToken
			// later copies these into the token.
			this.state.token = null;
			this.state.channel = 0;
			this.state.startIndex = this.source.GetTotal();
			this.state.startLine = this.source.Column;
			this.state.start = this.source.Line;
			this.state.text = null;
			// A lookahead of −1 ends scanning, and PrimaryStyle is returned without calling Parse.
			if (this.source.LookAhead(1) == -1)
			{
				return DefaultValues.PrimaryStyle;
			}
			// Errors never leave the loop. A LocatedError is reported and passed to Recover, other
			// ScriptException2 errors are only reported, and scanning resumes with a fresh token.
			try
			{
				this.Parse();
				// If Parse set no token, one is built from the recorded positions. A token set by
				// SkipToken restarts the loop for the next token.
				if (this.state.token == null)
				{
					this.CreateToken();
				}
				else if (this.state.token == DefaultValues.TertiaryStyle)
				{
					continue;
				}
				token = this.state.token;
			}
			catch (LocatedError located)
			{
				this.HandleError(located);
				this.Recover(located);
				continue;
			}
			catch (ScriptException2 error)
			{
				this.HandleError(error);
				continue;
			}
			break;
		}
		return token;
	}

	public void SkipToken()
	{
		this.state.token = DefaultValues.TertiaryStyle;
	}

	public virtual void SetToken(Token2 token)
	{
		this.state.token = token;
	}

	public virtual Token2 CreateToken()
	{
		// The span ends one before the current GetTotal(). The token's text, column and end line
		// come from the state recorded at its start or set during Parse.
		Token2 token = new SourceSpan(this.source, this.state.column, this.state.channel, this.state.startIndex, this.GetColumn() - 1);
		token.SetColumn(this.state.start);
		token.SetText(this.state.text);
		token.SetEndLine(this.state.startLine);
		this.SetToken(token);
		return token;
	}

	public virtual void MatchString(string value)
	{
		int i = 0;
		// Characters are checked and consumed one at a time, so a mismatch partway leaves the
		// earlier characters consumed. When state.position is above 0, a mismatch only sets
		// state.failed and returns; otherwise Recover runs before the error is thrown.
		while (i < value.Length)
		{
			if (this.source.LookAhead(1) != value[i])
			{
				if (this.state.position > 0)
				{
					this.state.failed = true;
					return;
				}
				IndexedBase error = new IndexedBase(value[i], this.source);
				this.Recover(error);
				throw error;
			}
			i++;
			this.source.Reset();
			this.state.failed = false;
		}
	}

	public virtual void Advance()
	{
		this.source.Reset();
	}

	public virtual void MatchChar(int value)
	{
		if (this.source.LookAhead(1) != value)
		{
			if (this.state.position > 0)
			{
				this.state.failed = true;
				return;
			}
			IndexedBase error = new IndexedBase(value, this.source);
			this.Recover(error);
			throw error;
		}
		this.source.Reset();
		this.state.failed = false;
	}

	public virtual void MatchRange(int low, int high)
	{
		// Both bounds are inclusive, so low 5 and high 9 accept 5 and 9 but reject 4 and 10.
		if (this.source.LookAhead(1) < low || this.source.LookAhead(1) > high)
		{
			if (this.state.position > 0)
			{
				this.state.failed = true;
				return;
			}
			Span2 error = new Span2(low, high, this.source);
			this.Recover(error);
			throw error;
		}
		this.source.Reset();
		this.state.failed = false;
	}

	public virtual void Recover(ScriptException2 error)
	{
		this.source.Reset();
	}

	public override void HandleError(ScriptException2 error)
	{
		this.ReportError(this.GetTokenNames(), error);
	}

	public override string GetErrorMessage(ScriptException2 error, string[] tokenNames)
	{
		string message = null;
		// The first matching type test picks the format, so the order matters where one error type
		// derives from another. Error types not listed fall back to the base message.
		if (error is IndexedBase)
		{
			IndexedBase mismatch = (IndexedBase)error;
			message = StringDecoder2.GetString(1580709413) + FormatCharacter(error.GetLineNumber()) + StringDecoder2.GetString(1580706809) + FormatCharacter(mismatch.GetTagValue());
		}
		else if (error is LocatedError)
		{
			LocatedError located = (LocatedError)error;
			message = StringDecoder2.GetString(1580709577) + FormatCharacter(located.GetLineNumber());
		}
		else if (error is IndexedItem5)
		{
			IndexedItem5 item = (IndexedItem5)error;
			message = StringDecoder2.GetString(1580709603) + FormatCharacter(item.GetLineNumber());
		}
		else if (error is ReportLine)
		{
			DiagnosticRecord record = (DiagnosticRecord)error;
			message = StringDecoder2.GetString(1580709413) + FormatCharacter(record.GetLineNumber()) + StringDecoder2.GetString(1580706362) + record.context?.ToString();
		}
		else if (error is DiagnosticRecord)
		{
			DiagnosticRecord record = (DiagnosticRecord)error;
			message = StringDecoder2.GetString(1580709413) + FormatCharacter(record.GetLineNumber()) + StringDecoder2.GetString(1580706362) + record.context?.ToString();
		}
		else if (error is Span2)
		{
			Span2 span = (Span2)error;
			message = StringDecoder2.GetString(1580709413) + FormatCharacter(span.GetLineNumber()) + StringDecoder2.GetString(1580706362) + FormatCharacter(span.GetStart()) + StringDecoder2.GetString(1580709539) + FormatCharacter(span.GetEnd());
		}
		else
		{
			message = base.GetErrorMessage(error, tokenNames);
		}
		return message;
	}

	public static string FormatCharacter(int value)
	{
		string text;
		// −1, the lookahead value at which GetPattern stops, and the codes 9, 10 and 13 get fixed
		// replacement strings; any other value is shown as its char. The result is wrapped in the
		// same string on both sides.
		switch (value)
		{
			case -1:
				text = StringDecoder2.GetString(1580706460);
				break;
			case 9:
				text = StringDecoder2.GetString(1580708173);
				break;
			case 10:
				text = StringDecoder2.GetString(1580709562);
				break;
			case 13:
				text = StringDecoder2.GetString(1580708164);
				break;
			default:
				text = Convert.ToString((char)value);
				break;
		}
		return StringDecoder2.GetString(1580704890) + text + StringDecoder2.GetString(1580704890);
	}

	public virtual void RaiseUnexpectedChar(string name, int index)
	{
		// The message joins the next character, GetStartPosition() and GetLineNumber() with two
		// fixed separators before the base method raises it.
		string[] parts = new string[5];
		parts[0] = ((char)this.source.PeekAhead(1)).ToString();
		parts[1] = StringDecoder2.GetString(1580708191);
		parts[2] = this.GetStartPosition().ToString();
		parts[3] = StringDecoder2.GetString(1580706436);
		parts[4] = this.GetLineNumber().ToString();
		string message = string.Concat(parts);
		base.RaiseUnexpectedChar(name, index, message);
	}

	public virtual void RaiseUnexpectedEnd(string name, int index)
	{
		// Builds the same message as RaiseUnexpectedChar but hands it to the base
		// RaiseUnexpectedEnd.
		string[] parts = new string[5];
		parts[0] = ((char)this.source.PeekAhead(1)).ToString();
		parts[1] = StringDecoder2.GetString(1580708191);
		parts[2] = this.GetStartPosition().ToString();
		parts[3] = StringDecoder2.GetString(1580706436);
		parts[4] = this.GetLineNumber().ToString();
		string message = string.Concat(parts);
		base.RaiseUnexpectedEnd(name, index, message);
	}
}
