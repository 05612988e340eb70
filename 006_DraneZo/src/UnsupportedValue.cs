/// <summary>
/// Reports a fixed kind string and always says it is unsupported.
/// </summary>
internal sealed class UnsupportedValue : EncodedSource
{
	internal override string GetKind()
	{
		return StringDecoder2.GetString(1580375307);
	}

	internal override bool IsSupported()
	{
		return false;
	}
}
