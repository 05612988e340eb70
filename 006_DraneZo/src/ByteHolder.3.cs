/// <summary>
/// Wraps a byte array in one writable field, so everyone sharing the holder sees a replaced array.
/// </summary>
internal sealed class ByteHolder
{
	public byte[] Data;
}
