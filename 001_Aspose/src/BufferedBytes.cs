/// <summary>
/// Stores a byte array, passing it through ArrayCopier.acrp both on construction and on every
/// GetBytes call.
/// </summary>
internal sealed class BufferedBytes : SerialBase
{
	private readonly byte[] data;

	public BufferedBytes(FieldInfoHolder holder, byte[] bytes)
		: base(true, holder)
	{
		data = ArrayCopier.acrp(bytes);
	}

	public byte[] GetBytes()
	{
		return ArrayCopier.acrp(data);
	}
}
