/// <summary>
/// On __nb8defe3c7382b964bf469f5e, sets result to name when m_targets contains name wrapped on both
/// sides by one decoded delimiter, and otherwise to the constructor's key; the other override does
/// nothing.
/// </summary>
internal sealed class TargetMatcher : ModelBase
{
	private string m_targets = StringDecoder2.GetString(1580580773);

	public TargetMatcher(string p_name, ReportElement p_target)
	{
		name = p_name;
		target = p_target;
		isActive = false;
		key = StringDecoder2.GetString(1580722351);
		isEnabled = false;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		result = key;
		if (UtilityHelpers.Contains(m_targets, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true))
		{
			result = name;
		}
	}
}
