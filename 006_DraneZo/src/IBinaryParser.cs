/// <summary>
/// Contract that turns a byte array into an HTML host and reports success through its boolean
/// result.
/// </summary>
internal interface IBinaryParser
{
	bool TryParse(byte[] data, out IHtmlHost result);

	bool TryParseWith(byte[] data, string name, out IHtmlHost result);

	bool TryReadHeader(byte[] data, out IHtmlHost result);
}
