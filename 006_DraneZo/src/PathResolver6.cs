/// <summary>
/// Sets eqwe to key by default. If eqwd equals one decoded marker, it is first replaced by an
/// attribute read from target's context. eqwd is then adopted only when, wrapped in the same
/// delimiter on both sides, it is found in allowedValues.
/// </summary>
internal sealed class PathResolver6 : ModelBase
{
	private string allowedValues = StringDecoder2.DecodeString(1580637085);

	public PathResolver6(string inputField, ReportElement field)
	{
		eqwd = inputField;
		target = field;
		key = StringDecoder2.DecodeString(1580699529);
		isActive = false;
		isEnabled = false;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement field)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		eqwe = key;
		if (eqwd.Equals(StringDecoder2.DecodeString(1580722336)))
		{
			eqwd = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.DecodeString(1580695505));
		}

		if (UtilityHelpers.Contains(allowedValues, StringDecoder2.DecodeString(1580709144) + eqwd + StringDecoder2.DecodeString(1580709144), true))
		{
			eqwe = eqwd;
		}
	}
}
