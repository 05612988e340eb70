/*
 * Ties a parse error to a span in an owner and renders both as text. The constructor normalises
 * the end point, Describe pulls the spanned text from the owner, and ToString wraps that text,
 * with details from the error, in looked-up fragments.
 */
using System.Runtime.CompilerServices;

internal sealed class RangeBinding : FormatCodec
{
	public IBufferCursor Owner;

	public object Start;

	public object End;

	public ParseException Rule;

	[SpecialName]
	public override bool IsReversed()
	{
		return false;
	}

	public RangeBinding(ITextLayout2 owner, ILayoutSettings start, ILayoutSettings end, ParseException rule)
	{
		// A missing end, or one at a lower level than start and not at end of input, collapses the
		// span to start: start 10 and end 4 give an empty 10 to 10 span. start must be non-null
		// whenever end is.
		bool flag = end == null || (end.GetLevel() < start.GetLevel() && end.GetIndex() != CodecKinds.EndOfInput);
		if (flag)
		{
			end = start;
		}
		this.Owner = owner;
		this.Start = start;
		this.End = end;
		this.Rule = rule;
	}

	[SpecialName]
	public override int Priority()
	{
		return 0;
	}

	[SpecialName]
	public override string Describe()
	{
		string result = null;
		ILayoutSettings startSettings = this.Start as ILayoutSettings;
		bool flag = startSettings != null;
		if (flag)
		{
			int startIndex = startSettings.GetLevel();
			// End and Owner are cast unchecked, so a layout-settings start needs a layout-settings
			// end and an ITextLayout2 owner; an end at end of input stands for the owner's current
			// position.
			int endIndex = (this.End as ILayoutSettings).GetLevel();
			bool flag2 = (this.End as ILayoutSettings).GetIndex() == CodecKinds.EndOfInput;
			if (flag2)
			{
				endIndex = ((ITextLayout2)this.Owner).GetPosition();
			}
			result = ((ITextLayout2)this.Owner).GetText(startIndex, endIndex);
		}
		else
		{
			// The constructor stores only ILayoutSettings or null, so this branch applies only
			// after Start has been assigned directly.
			bool flag3 = this.Start is Checkpoint;
			if (flag3)
			{
				result = ((IMatrix2<Checkpoint>)this.Owner).GetText(this.Start as Checkpoint, this.End as Checkpoint);
			}
			else
			{
				result = StringTable5.Lookup(-844756252);
			}
		}
		return result;
	}

	public override string ToString()
	{
		// Rule types are tested in this order and the first match wins; an unmatched token reports
		// its token text but not the span, and a null Rule takes the last branch.
		bool flag = this.Rule is UnmatchedTokenException;
		string result;
		if (flag)
		{
			result = StringTable5.Lookup(-844753628) + (this.Rule as UnmatchedTokenException).GetTokenText() + StringTable5.Lookup(-844753855);
		}
		else
		{
			bool flag2 = this.Rule is TaggedValue2;
			if (flag2)
			{
				result = StringTable5.Lookup(-844753602) + (this.Rule as TaggedValue2).GetPayload() + StringTable5.Lookup(-844753462) + this.Describe() + StringTable5.Lookup(-844753855);
			}
			else
			{
				bool flag3 = this.Rule is IndexedItem;
				if (flag3)
				{
					result = StringTable5.Lookup(-844753446) + this.Rule.GetMessageText() + StringTable5.Lookup(-844753462) + this.Describe() + StringTable5.Lookup(-844753855);
				}
				else
				{
					bool flag4 = this.Rule is DiagnosticMessage;
					if (flag4)
					{
						result = StringTable5.Lookup(-844753424) + this.Rule.GetMessageText() + StringTable5.Lookup(-844753462) + this.Describe() + StringTable5.Lookup(-844753855);
					}
					else
					{
						result = StringTable5.Lookup(-844753524) + this.Describe() + StringTable5.Lookup(-844753855);
					}
				}
			}
		}
		return result;
	}
}
