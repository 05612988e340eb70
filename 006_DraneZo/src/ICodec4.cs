/// <summary>
/// A single method that maps one byte array to an encoded byte array.
/// </summary>
internal interface ICodec4
{
	byte[] Encode(byte[] p0);
}
