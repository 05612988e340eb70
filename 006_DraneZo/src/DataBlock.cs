/// <summary>
/// Holds one public byte array field that starts out null.
/// </summary>
internal sealed class DataBlock
{
	public byte[] Data = null;
}
