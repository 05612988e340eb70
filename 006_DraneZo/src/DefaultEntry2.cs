/// <summary>
/// Formatter entry whose value method returns 0 for any string and whose Accept passes true to the
/// context.
/// </summary>
internal sealed class DefaultEntry2 : NumberFormatterBase
{
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581197978);
	}

	public override int __nffe9dc188f2578eaab895e81(string value)
	{
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		context.__n9fc86acff077e3540c04ef07(true);
	}

	public override string ToString()
	{
		// Unlike GetKey, prefixes the same decoded text with DefaultLabel.
		return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197978);
	}
}
