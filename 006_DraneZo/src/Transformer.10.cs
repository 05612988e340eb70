/// <summary>
/// Transform maps one byte array to another.
/// </summary>
internal interface Transformer
{
	byte[] Transform(byte[] p0);
}
