/// <summary>
/// Wraps a byte array, passing it through ArrayCopier.acrp when stored and again whenever
/// GetDataCopy or GetData reads it.
/// </summary>
internal sealed class BinaryPayload3 : BinaryRecordBase
{
	internal byte[] Data;

	public BinaryPayload3(ByteOwner owner, byte[] data)
		: base(true, owner)
	{
		Data = ArrayCopier.acrp(data);
	}

	public byte[] GetDataCopy()
	{
		return ArrayCopier.acrp(Data);
	}

	public byte[] GetData()
	{
		return GetDataCopy();
	}
}
