/// <summary>
/// Wraps a byte array and reports its length as zero while the array is null.
/// </summary>
internal sealed class ByteBuffer
{
	internal byte[] Data;

	internal static ushort HeaderMarker = 61728;

	internal int GetBufferLength()
	{
		if (Data != null)
		{
			return Data.Length;
		}
		return 0;
	}
}
