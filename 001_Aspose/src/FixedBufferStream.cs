/// <summary>
/// Write-only stream that appends into an array of fixed capacity and tracks the written length in
/// count. CopyBufferTo copies out only what was written, and Reset rewinds without clearing the
/// bytes.
/// </summary>
internal sealed class FixedBufferStream : WriteOnlyStream
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly byte[] buffer;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int count;
	public FixedBufferStream(int capacity)
	{
		buffer = new byte[capacity];
		count = 0;
	}
	public int CopyBufferTo(byte[] target, int offset)
	{
		System.Array.Copy(buffer, 0, target, offset, count);
		return count;
	}
	public int GetWrittenCount()
	{
		return count;
	}
	public int GetCapacity()
	{
		return buffer.Length;
	}
	public void Reset()
	{
		count = 0;
	}
	/// <summary>
	/// The buffer never grows. Writing past capacity makes Array.Copy throw before count changes,
	/// and WriteByte past the end throws IndexOutOfRangeException.
	/// </summary>
	public override void Write(byte[] source, int offset, int length)
	{
		System.Array.Copy(source, offset, buffer, count, length);
		count += length;
	}
	public override void WriteByte(byte b)
	{
		buffer[count++] = b;
	}
}
