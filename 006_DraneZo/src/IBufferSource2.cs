/// <summary>
/// Byte source that can also return its whole content as one array.
/// </summary>
internal interface IBufferSource2 : IByteSource
{
	byte[] ReadAll();
}
