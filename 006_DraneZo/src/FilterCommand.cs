/// <summary>
/// Command model whose Evaluate picks a display value. It uses the fixed key by default and the
/// command name when that name is supported. For one particular name it uses markup property text,
/// and because that check runs last it wins.
/// </summary>
internal sealed class FilterCommand : ModelBase
{
	private string supportedNames = StringDecoder2.GetString(1580633556);

	public FilterCommand(string commandName, ReportElement element)
	{
		name = commandName;
		target = element;
		key = StringDecoder2.GetString(1580722351);
		isActive = false;
		isEnabled = false;
	}

	public override void Evaluate()
	{
		value = key;
		// Wrapping the name in the delimiter on both sides matches only a bounded entry, not a
		// substring.
		if (UtilityHelpers.Contains(supportedNames, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true))
		{
			value = name;
		}
		if (name.Equals(StringDecoder2.GetString(1580722336)))
		{
			value = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580633191));
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
