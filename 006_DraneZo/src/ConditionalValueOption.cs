/// <summary>
/// Works out the option's result text in eqwe. It starts from a fixed key. One special value swaps
/// in property text read from the target element's context. Otherwise it keeps the given value if
/// that value, with a separator on each side, is found in allowedValues.
/// </summary>
internal sealed class ConditionalValueOption : ModelBase
{
	private string allowedValues = StringDecoder2.GetString(1580609218);

	public ConditionalValueOption( string value, ReportElement element )
	{
		eqwd = value;
		target = element;
		key = StringDecoder2.GetString(1580722351);
	}

	public override void __nf63639a1497252807e5ada94( ReportElement element )
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		eqwe = key;

		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580658417));
		}
		else if (UtilityHelpers.Contains(allowedValues, StringDecoder2.GetString(1580709144) + eqwd + StringDecoder2.GetString(1580709144), true))
		{
			eqwe = eqwd;
		}
	}
}
