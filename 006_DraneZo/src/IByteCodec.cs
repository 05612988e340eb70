/// <summary>
/// Wrap turns a byte array into a PdfArray, and Unwrap maps a byte array to another byte array.
/// </summary>
internal interface IByteCodec
{
	PdfArray Wrap(byte[] p0);

	byte[] Unwrap(byte[] p0);
}
