/// <summary>
/// Binding that starts active and enabled; Resolve replaces value with the string form of
/// UnitParser.ParseLength unless the name contains the string from StringDecoder2.
/// </summary>
sealed class DefaultAttributeBinding : ModelBase
{
	public DefaultAttributeBinding(string name, ReportElement target)
	{
		this.name = name;
		this.target = target;
		isActive = true;
		isEnabled = true;
	}

	public override void Resolve()
	{
		if (!UtilityHelpers.Contains(name, StringDecoder2.GetString(1580711229), true))
		{
			value = UnitParser.ParseLength(this).ToString();
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
