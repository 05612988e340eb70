/*
 * Evaluate sets result to a fixed key. It replaces that with property text from the target's
 * context when the expression matches one string, and with a parsed length when the expression is
 * numeric; the numeric check runs last and wins.
 */
#pragma warning disable
#pragma warning restore CS1591

using System;

internal sealed class ValueFormatter : ModelBase
{
	public ValueFormatter(string hijriOffset, ReportElement sar) : base()
	{
		expression = hijriOffset;
		target = sar;
		key = StringDecoder2.GetString (1580726572);
		isActive = false;
		isEnabled = false;
	}
	
	public override void __nf63639a1497252807e5ada94(ReportElement sar)
	{
	}
	
	public override void Evaluate()
	{
		result = key;
		if (expression.Equals (StringDecoder2.GetString (1580722336)) == true)
		{
			result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString (1580719152));
		}
		
		if (MarkupLoader.IsNumeric(expression) == true)
		{
			result = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString (1580719152), expression));
		}
	}
}
