/*
 * Presents the objects of a ChunkSource as one forward-only stream. Each object must be an
 * IStreamPair, and its OpenRead contents are read to the end before the next object is fetched.
 * Chunks are fetched on demand, the first one on the first read.
 */
using System.Diagnostics;
using System.IO;

#pragma warning disable 1591 // remove XML header warning

/// <summary>
/// This stream will read the chunks that come through the underlying stream provider.
/// </summary>
internal sealed class DeflateStream : ReadOnlyStreamBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ChunkSource source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly bool requireComplete;

	/// <summary>
	/// Separates a stream that has not started, which may still fetch its first chunk, from a
	/// finished one. In both states currentStream is null, and a finished stream returns 0 or -1
	/// from then on.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool notStarted = true;

	/// <summary>
	/// Length() of the most recently exhausted chunk; NextChunk rejects any further chunk while
	/// this value is non-zero.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int completedLength;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private IStreamPair currentChunk;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream currentStream;

	internal DeflateStream(ChunkSource c, bool e)
	{
		source = c;
		requireComplete = e;
	}

	internal int GetCompletedLength()
	{
		return completedLength;
	}

	public override int Read(byte[] c, int e, int g)
	{
		StreamUtil.ValidateBufferArguments(c, e, g);
		if (g < 1)
		{
			return 0;
		}
		if (currentStream == null)
		{
			if (!notStarted)
			{
				return 0;
			}
			currentChunk = NextChunk();
			if (currentChunk == null)
			{
				return 0;
			}
			notStarted = false;
			currentStream = currentChunk.OpenRead();
		}
		int num = 0;
		while (true)
		{
			// Keeps reading until g bytes are filled, crossing chunk boundaries; e.g. asking for
			// 10 when the chunk has 4 left reads 4, opens the next chunk and reads up to 6 more.
			int num2 = currentStream.Read(c, e + num, g - num);
			if (num2 <= 0)
			{
				completedLength = currentChunk.Length();
				currentChunk = NextChunk();
				if (currentChunk != null)
				{
					currentStream = currentChunk.OpenRead();
					continue;
				}
				currentStream = null;
				return num;
			}
			num += num2;
			if (num == g)
			{
				break;
			}
		}
		return num;
	}

	public override int ReadByte()
	{
		if (currentStream == null)
		{
			if (!notStarted)
			{
				return -1;
			}
			currentChunk = NextChunk();
			if (currentChunk == null)
			{
				return -1;
			}
			notStarted = false;
			currentStream = currentChunk.OpenRead();
		}
		while (true)
		{
			int num = currentStream.ReadByte();
			if (num >= 0)
			{
				return num;
			}
			completedLength = currentChunk.Length();
			currentChunk = NextChunk();
			if (currentChunk == null)
			{
				currentStream = null;
				return -1;
			}
			currentStream = currentChunk.OpenRead();
		}
	}

	private IStreamPair NextChunk()
	{
		IStreamBase obj = source.ReadObject();
		if (obj != null)
		{
			if (obj is IStreamPair)
			{
				// A chunk is accepted only while the last exhausted chunk reported length 0; an
				// object that is not an IStreamPair throws, with its type name in the message.
				if (completedLength != 0)
				{
					throw new IOException(StringTable.Get(-301975864));
				}
				return (IStreamPair)obj;
			}
			throw new IOException(StringTable.Get(-301989528) + StringHelpers.GetTypeName(obj));
		}
		// With requireComplete set, reaching the end of the source throws if the last exhausted
		// chunk's Length() was non-zero.
		if (requireComplete && completedLength != 0)
		{
			throw new IOException(StringTable.Get(-301987878) + completedLength.ToString());
		}
		return null;
	}
}
#pragma warning restore 1591 // restore XML header warning
