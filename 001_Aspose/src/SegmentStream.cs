/// <summary>
/// Read-only memory stream over a slice of a byte array that can copy the whole slice into a block
/// stream, or split it into a head and a tail.
/// </summary>
internal sealed class SegmentStream : System.IO.MemoryStream
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly int origin;

	internal SegmentStream(byte[] data, int index, int count)
		: base(data, index, count, writable: false, publiclyVisible: true)
	{
		origin = index;
	}

	public void WriteBufferTo(IBlockStream2 target)
	{
		WriteTo(new ewj(target));
	}

	internal void WriteHead(IBlockStream2 target, int tailLength)
	{
		byte[] buffer = GetBuffer();
		int num = System.Convert.ToInt32(this.Length);
		// GetBuffer returns the whole array, so origin marks where the slice starts. For example,
		// with index 10, count 100 and tailLength 8, the head is 92 bytes from offset 10 and the
		// tail is 8 bytes from offset 102.
		target.Write(buffer, origin, num - tailLength);
	}

	internal void WriteTail(IBlockStream2 target, int tailLength)
	{
		byte[] buffer = GetBuffer();
		int num = System.Convert.ToInt32(this.Length);
		target.Write(buffer, origin + num - tailLength, tailLength);
	}
}
