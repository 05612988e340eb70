internal sealed partial class TransformState
{
    internal static readonly int[] SharedTable;

    private StateKind state;

    internal int index;

    internal int count;

    internal int offset;

    internal int[] table;

    internal int[] headBuffer = new int[1];
    internal int[] tailBuffer = new int[1];

    internal int position;

    internal DeflateState engine;

    internal int length;

    internal int remaining = 0;

    internal int[] window;

    internal byte[] buffer;

    internal int bufferSize;

    internal int used;

    internal int pending;

    internal object lockObject;

    internal uint checksum;

    internal RandomSource rng = new RandomSource();

    internal ChecksumState checksumState = new ChecksumState();

    /// <summary>
    /// Binds the state to its owning DeflateState and lock object, and allocates a 4320-entry
    /// window and a buffer of size bytes, with bufferSize matching buffer.Length.
    /// </summary>
    internal TransformState(DeflateState owner, object sync, int size)
    {
        engine = owner;
        window = new int[4320];
        buffer = new byte[size];
        bufferSize = size;
        lockObject = sync;
        // state is reset to its enum default before bqa() runs.
        state = default(StateKind);
        bqa();
    }
}
