/// <summary>
/// Parses a yw key from bytes, optionally with a password, or from raw bytes. The return value
/// reports success.
/// </summary>
internal interface IKeyParser
{
	bool TryParse(byte[] data, out yw key);
	bool TryParse(byte[] data, string password, out yw key);
	bool TryParseRaw(byte[] data, out yw key);
}
