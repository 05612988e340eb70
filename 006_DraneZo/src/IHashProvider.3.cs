/// <summary>
/// Hashes bytes, with or without an frt algorithm, or encodes bytes or text, into formatted
/// strings.
/// </summary>
internal interface IHashProvider
{
	string ComputeHash(byte[] data, frt algorithm, string format);
	string ComputeHash(byte[] data, string format);
	string Encode(byte[] data, string format);
	string Encode(string text, string format);
}
