/// <summary>
/// Resolves the current address into eqwe. One specific address is replaced by property text read
/// from the target's context. An address listed in knownValues is kept as given. Any other address
/// leaves eqwe unchanged.
/// </summary>
internal sealed class ResourceReference2 : ModelBase
{
	private static string knownValues = StringDecoder2.GetString(1580681065);

	public ResourceReference2(string CurrentAddress, ReportElement Parameters)
	{
		eqwd = CurrentAddress;
		target = Parameters;
		isActive = false;
		key = StringDecoder2.GetString(1580681050);
		eqwe = key;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580680364));
		}
		else if (UtilityHelpers.Contains(knownValues, StringDecoder2.GetString(1580709144) + eqwd + StringDecoder2.GetString(1580709144), true))
		{
			eqwe = eqwd;
		}
	}

	public static bool IsMatch(string value)
	{
		// This is the same delimited lookup the resolve method uses, so a value matches only as a
		// whole delimited entry of knownValues.
		if (UtilityHelpers.Contains(knownValues, StringDecoder2.GetString(1580709144) + value + StringDecoder2.GetString(1580709144), true))
		{
			return true;
		}
		return false;
	}
}
