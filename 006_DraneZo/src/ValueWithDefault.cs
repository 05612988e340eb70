/// <summary>
/// Stores a string for a report element; the parameterless override resolves to that string when
/// MarkupLoader.IsNumeric accepts it, and otherwise to the decoded key.
/// </summary>
internal sealed class ValueWithDefault : ModelBase
{
	public ValueWithDefault(string value, ReportElement element)
	{
		primaryValue = value;
		target = element;
		key = StringDecoder2.GetString(1580726572);
	}

	public override void __nf63639a1497252807e5ada94(ReportElement themeDataProvider)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		resolvedValue = key;
		if (MarkupLoader.IsNumeric(primaryValue))
		{
			resolvedValue = primaryValue;
		}
	}
}
