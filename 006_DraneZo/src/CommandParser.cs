/*
 * Expands a space-separated value of one to four numeric parts into four named entries on the
 * target, each built by a different ModelBase subclass and holding the parsed length. Parts are
 * assigned by position, and non-numeric parts are skipped. Other part counts add nothing, and an
 * entry already on the target is never replaced.
 */
using System;

internal sealed class CommandParser : ValueExpression
{
	public override void __nf63639a1497252807e5ada94(ReportElement context)
	{
	}

	protected override string GetFormatName()
	{
		return StringDecoder2.GetString(1580725805);
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		// With one part, all four entries get it. With two, the first part goes to the
		// DefaultLabelSource and ElementNameProvider entries and the second to the other two. For
		// example, "10 20 30" gives DefaultLabelSource 10, ElementNameProvider 30, and
		// ElementNameProvider2 and NameProvider2 20.
		string[] parts = UtilityHelpers.SplitWithDelimiters(eqwd, new char[] { ' ' });
		if (parts.Length == 1)
		{
			if (MarkupLoader.IsNumeric(parts[0]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725995), parts[0]);
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725792), parts[0]);
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725964), parts[0]);
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725982), parts[0]);
			}
		}
		else if (parts.Length == 2)
		{
			if (MarkupLoader.IsNumeric(parts[0]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725995), parts[0]);
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725792), parts[0]);
			}
			if (MarkupLoader.IsNumeric(parts[1]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725964), parts[1]);
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725982), parts[1]);
			}
		}
		else if (parts.Length == 3)
		{
			if (MarkupLoader.IsNumeric(parts[0]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725995), parts[0]);
			}
			if (MarkupLoader.IsNumeric(parts[2]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725792), parts[2]);
			}
			if (MarkupLoader.IsNumeric(parts[1]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725964), parts[1]);
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725982), parts[1]);
			}
		}
		else if (parts.Length == 4)
		{
			// With four parts the second part goes to the NameProvider2 entry. For "1 2 3 4" the
			// DefaultLabelSource, ElementNameProvider, ElementNameProvider2 and NameProvider2
			// entries get 1, 3, 4 and 2.
			if (MarkupLoader.IsNumeric(parts[0]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725995), parts[0]);
			}
			if (MarkupLoader.IsNumeric(parts[2]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725792), parts[2]);
			}
			if (MarkupLoader.IsNumeric(parts[3]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725964), parts[3]);
			}
			if (MarkupLoader.IsNumeric(parts[1]))
			{
				AddGraphicsStateEntry(StringDecoder2.GetString(1580725982), parts[1]);
			}
		}
	}

	private void AddGraphicsStateEntry(string graphicsStateName, string validValue)
	{
		// Returning early keeps any existing entry, so the first value set for a name wins.
		if (target.dviv.ContainsKey(graphicsStateName))
		{
			return;
		}
		ModelBase value;
		if (graphicsStateName == StringDecoder2.GetString(1580725995))
		{
			value = new DefaultLabelSource(validValue, target);
		}
		else if (graphicsStateName == StringDecoder2.GetString(1580725964))
		{
			value = new ElementNameProvider2(validValue, target);
		}
		else if (graphicsStateName == StringDecoder2.GetString(1580725982))
		{
			value = new NameProvider2(validValue, target);
		}
		else if (graphicsStateName == StringDecoder2.GetString(1580725792))
		{
			value = new ElementNameProvider(validValue, target);
		}
		else
		{
			throw new ApplicationException(StringDecoder2.GetString(1580609297));
		}
		// The stored value is the length parsed for this name, converted to text, and isDirty
		// marks the entry as changed.
		value.eqwe = UnitParser.ParseLength(graphicsStateName, validValue).ToString();
		value.isDirty = true;
		target.dviv.Add(graphicsStateName, value);
	}
}
