/// <summary>
/// Read-only view of a byte array together with its length.
/// </summary>
internal interface IByteBuffer
{
	int Length();

	byte[] Data();
}
