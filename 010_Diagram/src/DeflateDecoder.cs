//Holds the state of a deflate decoder.
internal sealed partial class DeflateDecoder
{
    /// <summary>
    /// Starts as Initial in the constructor, before dpe is called.
    /// </summary>
    private DeflateDecoder.DecoderState state;
    internal int bitBuffer;
    internal int bitCount;
    internal int outputPosition;
    internal int[] codeLengths;
    internal int windowPosition;
    internal CompressionStream2 compressionStream;
    internal int literalCount;
    internal int distanceCount;
    internal int[] window;
    internal byte[] output;
    internal int outputLength;
    internal int copyLength;
    internal int copyDistance;
    internal object inputStream;
    internal uint checksum;
    /// <summary>
    /// Both tables start as one-element arrays rather than null.
    /// </summary>
    internal int[] literalTable = new int[1];
    internal int[] distanceTable = new int[1];
    internal rg bitReader = new rg();
    internal bbb huffmanBuilder = new bbb();

    internal DeflateDecoder(CompressionStream2 stream, object input, int size)
    {
        compressionStream = stream;
        // The window is a fixed array of 4320 ints, allocated here for each new decoder.
        window = new int[4320];
        // The output buffer holds exactly size bytes and outputLength records that same size; a
        // negative size makes this allocation throw.
        output = new byte[size];
        outputLength = size;
        inputStream = input;
        state = DeflateDecoder.DecoderState.Initial;
        // dpe is called last, so every field above is already assigned when it runs.
        dpe();
    }

    //The order in which code lengths are stored.
    internal static readonly int[] CodeLengthOrder = new int[19]
        {
            16,
            17,
            18,
            0,
            8,
            7,
            9,
            6,
            10,
            5,
            11,
            4,
            12,
            3,
            13,
            2,
            14,
            1,
            15
        };
}
