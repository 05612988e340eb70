/*
 * Resolves strings by integer id for the whole program, keeping results in a ConcurrentDictionary
 * so concurrent calls can share one cache. The static class also holds a byte array, a key, a
 * seed, mode flags, a count and a checksum, and a reader that wraps a stream with a 4-byte buffer.
 * The static constructor creates the cache, marks the mode as initialized and adds a value
 * computed from fixed constants to the checksum.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.CompilerServices;

internal static partial class StringLookup
{
    private sealed class StreamBuffer
    {
        private Stream stream;

        private byte[] buffer;

        public StreamBuffer(Stream stream)
        {
            this.stream = stream;
            buffer = new byte[4];
        }
    }

    private static ConcurrentDictionary<int, string> cache;

    private static StreamBuffer reader;

    private static int offset;

    private static byte[] data;

    private static byte[] key;

    private static short seed;

    private static StringModeFlags mode;

    private static int count;

    private static int checksum;

    /// <summary>
    /// The attribute stops the runtime from inlining this constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringLookup()
    {
        var num = 1584450568;
        var num2 = -1463264724 - num;
        cache = new ConcurrentDictionary<int, string>();
        // The OR keeps any flags already set and adds Initialized.
        mode = StringModeFlags.Initialized | mode;
        checksum += ~~(-~-~~-~((num ^ 902327172) - num2));
    }
}
