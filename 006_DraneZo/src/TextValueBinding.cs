/*
 * Resolves a value for a report element. The result defaults to a fixed key, a special value is
 * swapped for an attribute read from the element's context, and a numeric value is replaced by its
 * parsed length as text.
 */
using System;

internal sealed class TextValueBinding : NoOpVisitor
{
	public TextValueBinding(string value, ReportElement element)
	{
		eqwd = value;
		target = element;
		key = StringDecoder2.GetString(1580722351);
		isActive = false;
		isEnabled = false;
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		eqwe = key;
		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			eqwd = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580671467));
		}
		if (MarkupLoader.IsNumeric(eqwd))
		{
			// Convert.ToString formats the parsed number using the current culture.
			eqwe = Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580671467), eqwd));
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
