/// <summary>
/// When processed, removes every occurrence of a start marker if the trimmed value begins with it,
/// and of an end marker if it ends with it, then copies the result to eqwe.
/// </summary>
internal sealed class ValueTrimmer : ModelBase
{
	public ValueTrimmer(string value, ReportElement element)
	{
		eqwd = value;
		target = element;
		key = string.Empty;
		isActive = false;
		isEnabled = false;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement context)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		if (eqwd.Trim().StartsWith(StringDecoder2.GetString(1580681076)))
		{
			eqwd = eqwd.Replace(StringDecoder2.GetString(1580681076), string.Empty);
		}
		if (eqwd.Trim().EndsWith(StringDecoder2.GetString(1580704161)))
		{
			eqwd = eqwd.Replace(StringDecoder2.GetString(1580704161), string.Empty);
		}
		eqwe = eqwd;
	}
}
