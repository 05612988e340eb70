/// <summary>
/// Turns byte arrays into strings by encoding name, with an overload that takes options, and also
/// converts strings.
/// </summary>
internal interface ITextCodec
{
	string Decode(byte[] data, EncodingOptions options, string encodingName);

	string Decode(byte[] data, string encodingName);

	string Convert(byte[] data, string encodingName);

	string Convert(string text, string encodingName);
}
