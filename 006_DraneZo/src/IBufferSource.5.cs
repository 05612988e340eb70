/// <summary>
/// Returns a byte array and reports a length as a separate value.
/// </summary>
internal interface IBufferSource
{
	int GetLength();

	byte[] GetBuffer();
}
