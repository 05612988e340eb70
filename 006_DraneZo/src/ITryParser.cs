/// <summary>
/// Tries to parse byte data into IFontMetrics, optionally with a name, and reports success as a
/// bool.
/// </summary>
internal interface ITryParser
{
	bool TryParse(byte[] data, out IFontMetrics metrics);

	bool TryParse(byte[] data, string name, out IFontMetrics metrics);

	bool TryParseFormat(byte[] data, out IFontMetrics metrics);
}
