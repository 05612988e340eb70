/// <summary>
/// Holds raw setting text for a report element, starts active and enabled, and on Normalize
/// replaces the value with a parsed length unless the text contains a decoded marker.
/// </summary>
internal sealed class SettingParser : ModelBase
{
	public SettingParser(string text, ReportElement element)
	{
		rawValue = text;
		target = element;
		isActive = true;
		isEnabled = true;
	}

	public override void Normalize()
	{
		if (!UtilityHelpers.Contains(rawValue, StringDecoder2.GetString(1580711229), true))
		{
			value = UnitParser.ParseLength(StringDecoder2.GetString(1580657964), rawValue).ToString();
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
