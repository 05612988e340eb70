/// <summary>
/// String-producing encoders over bytes or text, each taking a second string argument.
/// </summary>
internal interface IStreamEncoder
{string EncodeWithOptions(byte[] p0, yge p1, string p2);
	string Decode(byte[] p0, string p1);
	string Encode(byte[] p0, string p1);
	string EncodeText(string p0, string p1);
}
