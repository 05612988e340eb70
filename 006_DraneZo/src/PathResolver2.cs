/// <summary>
/// Resolves text to a known value. Evaluate starts with key as the result. If text equals a fixed
/// marker, it replaces text with a property read from the target's context. It keeps text only when
/// the formatted text is found in knownValues.
/// </summary>
internal sealed class PathResolver2 : ModelBase
{
	private string knownValues = StringDecoder2.GetString(1580609499);

	public PathResolver2(string initialText, ReportElement owner)
	{
		text = initialText;
		target = owner;
		key = StringDecoder2.GetString(1580680687);
		isActive = false;
		isEnabled = false;
	}

	public override void Evaluate()
	{
		result = key;
		if (text.Equals(StringDecoder2.GetString(1580722336)))
		{
			text = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580694903));
		}
		if (UtilityHelpers.Contains(knownValues, string.Format(StringDecoder2.GetString(1580691177), text), true))
		{
			result = text;
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
