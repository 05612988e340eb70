/// <summary>
/// Extends the stream source contract with one call that returns the bytes as an array.
/// </summary>
internal interface IBinaryReader : IStreamSource
{
	byte[] ReadBytes();
}
