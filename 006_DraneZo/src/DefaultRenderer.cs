/// <summary>
/// A FlaggedTextBase with a fixed decoded key, whose __nffe9dc188f2578eaab895e81 returns 0 for any
/// text and whose Accept turns compression off.
/// </summary>
internal sealed class DefaultRenderer : FlaggedTextBase
{
	[global::System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581199099);
	}

	public override int __nffe9dc188f2578eaab895e81(string actualText)
	{
		return 0;
	}

	public override void Accept(IGraphicsContext3 json)
	{
		json.SetCompressed(false);
	}

	public override string ToString()
	{
		return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581199099);
	}
}
