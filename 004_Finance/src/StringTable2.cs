/*
 * Static state for string lookup. The static constructor creates the int-keyed string cache, sets
 * the Initialized flag and adds a fixed computed amount to seed. ByteStreamReader wraps a stream
 * together with a four-byte buffer.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.CompilerServices;

internal static partial class StringTable2
{
	private static byte[] data;

	private static int seed;

	private static byte[] keys;

	private static int keyIndex;

	private static ConcurrentDictionary<int, string> cache;

	private static int count;

	private static short state;

	private static OptionFlags flags;

	private static ByteStreamReader reader;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringTable2()
	{
		int num = 300189506;
		int num2 = 1610739385 ^ num;
		StringTable2.cache = new ConcurrentDictionary<int, string>();
		StringTable2.flags |= OptionFlags.Initialized;
		StringTable2.seed += ~-(-~~-~-~(38070338 - num + num2));
	}

	private sealed class ByteStreamReader
	{
		private Stream sourceStream;

		private byte[] streamBuffer;

		public ByteStreamReader(Stream stream)
		{
			this.sourceStream = stream;
			this.streamBuffer = new byte[4];
		}
	}
}
