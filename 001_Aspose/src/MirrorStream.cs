/*
 * A write-only stream that appends every written byte to an in-memory buffer. GetCapture hands
 * that buffer out.
 */
using System.Diagnostics;

internal sealed class MirrorStream : WriteOnlyStream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ByteBuffer5 capture;

	public MirrorStream()
	{
		capture = new ByteBuffer5();
	}

	public ByteBuffer5 GetCapture()
	{
		return capture;
	}

	public override void Write(byte[] c, int e, int g)
	{
		StreamUtil.ValidateArguments(c, e, g);
		capture.Append(c, e, g);
	}

	public override void WriteByte(byte c)
	{
		// A single byte goes through the same append path as a one-byte array.
		capture.Append(new byte[1] { c }, 0, 1);
	}
}
