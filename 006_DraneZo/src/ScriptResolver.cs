/// <summary>
/// Resolves text to a known value and starts active. Evaluate starts with key as the result. If
/// text equals a fixed marker, it replaces text with an attribute value from the target's context.
/// It keeps text only when knownValues contains text wrapped in the same delimiter on both sides.
/// </summary>
internal sealed class ScriptResolver : ModelBase
{
	private string knownValues = StringDecoder2.GetString(1580579093);

	public ScriptResolver(string initialText, ReportElement owner)
	{
		text = initialText;
		target = owner;
		isActive = true;
		key = StringDecoder2.GetString(1580579277);
		isEnabled = false;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void Evaluate()
	{
		result = key;
		if (text.Equals(StringDecoder2.GetString(1580722336)))
		{
			text = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580724613));
		}
		if (UtilityHelpers.Contains(knownValues, StringDecoder2.GetString(1580709144) + text + StringDecoder2.GetString(1580709144), true))
		{
			result = text;
		}
	}
}
