/// <summary>
/// Byte source that reports a length as an int and can return its content as a byte array.
/// </summary>
internal interface IByteSource
{
	int Length();

	byte[] ToBytes();
}
