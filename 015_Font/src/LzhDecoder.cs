/*
 * Decompresses a bit stream that begins with a run-length flag, two eight-symbol code trees, a
 * 24-bit output length and a symbol tree sized by BlockLayout. Inflate decodes symbols into a
 * window preloaded with 7168 fixed bytes. Literals, three short repeats and back-references each
 * extend the window, and each new byte goes either straight to the output or through the
 * ApplyRunLength state machine. Decoding stops once outputLength bytes have been added to the
 * window, so with run-length expansion on, the returned array can differ in length from
 * outputLength.
 */
using System.IO;

internal sealed class LzhDecoder
{
    private int
    outputLength;

    private BitTreeDecoder
    distanceDecoder;

    private BitTreeDecoder
    lengthDecoder;

    private BitTreeDecoder
    symbolDecoder;

    private BlockLayout
    layout;

    private LzhDecoder.RunState
    runState;

    public byte[]
    Decode(
        byte[] data
    )
    {
        // These fields are read from one BitReader in this fixed order, so reordering the lines
        // would misread every later field.
        var reader = new BitReader(data);
        bool runLengthEncoded = reader.ReadBit();
        this.runState = default(LzhDecoder.RunState);
        this.runState.mode = LzhDecoder.RunState.StateIdle;
        this.distanceDecoder = new BitTreeDecoder(reader, 8);
        this.lengthDecoder = new BitTreeDecoder(reader, 8);
        this.outputLength = reader.ReadBits(24);
        this.layout = new BlockLayout(this.outputLength);
        this.symbolDecoder = new BitTreeDecoder(reader, this.layout.EndOffset);
        return this.Inflate(runLengthEncoded);
    }

    private byte[]
    Inflate(
        bool
            runLengthEncoded
    )
    {
        byte value = 0;
        int position = 7168;
        short symbol = 0;
        // Output starts at 7168, just after the preset bytes, and the window has room for exactly
        // outputLength more bytes.
        byte[] window = CreateWindow((int)(this.outputLength + 7168));
        var ms = new MemoryStream(this.outputLength);
        while (position < window.Length) {
            symbol = this.symbolDecoder.DecodeSymbol();

            if (symbol < 256) {
                value = (byte)symbol;
            } else {
                // These three symbols repeat the byte 2, 4 or 6 positions back. Because position
                // is at least 7168, the index is never negative.
                if (symbol == this.layout.TableOffset)
                    value = window[position - 2];
                else if (symbol == this.layout.ChecksumOffset)
                    value = window[position - 4];
                else if (symbol == this.layout.DataOffset)
                    value = window[position - 6];
                else {
                    int distanceBits;
                    int
                    length = this.ReadLength(symbol, out distanceBits);
                    int distance = this.ReadDistance(distanceBits);

                    // Distances of 512 or more copy one extra byte.
                    if (distance >= 512)
                        length++;

                    // A reference must stay inside the window: it may not reach farther back than
                    // the current position, nor write past the window's end.
                    if (distance <= 0 || distance > position
                        || length <= 0 || length > window.Length - position)
                        throw new FontLoadException("Invalid back-reference in compressed font data.");

                    // The copied span ends distance bytes behind the write position. With position
                    // 8000, distance 14 and length 3, start is 7984, so bytes 7984 to 7986 are
                    // copied to 8000 to 8002.
                    int start = position - distance - length + 1;
                    if (start < 0)
                        throw new FontLoadException("Invalid back-reference in compressed font data.");
                    for (int i = 0; i < length; i++) {
                        int s = start + i;
                        value = window[s];
                        window[position++] = value;

                        if (runLengthEncoded)
                            ApplyRunLength(ref this.runState, value, ms);
                        else
                            ms.WriteByte(value);
                    }
                    continue;
                }
            }

            window[position++] = value;

            if (runLengthEncoded)
                ApplyRunLength(ref this.runState, value, ms);
            else
                ms.WriteByte(value);
        }

        ms.Close();
        byte[] ret = ms.ToArray();
        return ret;
    }

    private static void
    ApplyRunLength(
        ref LzhDecoder.RunState state,
        byte b,
        MemoryStream ms
    )
    {
        // With marker byte 0x90, the input 41 90 03 42 emits 41 and then 42 three times, while 90
        // 00 emits a single literal 90. A byte equal to the marker only switches to the marker
        // state here.
        if (state.mode == LzhDecoder.RunState.StateNormal) {
            if (b == state.pendingByte) {
                state.mode = LzhDecoder.RunState.StateMarker;
                return;
            }
            ms.WriteByte(b);
            return;
        } else if (state.mode == LzhDecoder.RunState.StateMarker) {
            state.runLength = b;
            if (b == 0) {
                ms.WriteByte(state.pendingByte);
                state.mode = LzhDecoder.RunState.StateNormal;
                return;
            }

            state.mode = LzhDecoder.RunState.StateRun;
            return;
        } else if (state.mode == LzhDecoder.RunState.StateRun) {
            for (int i = state.runLength; i > 0; i--)
                ms.WriteByte(b);

            state.mode = LzhDecoder.RunState.StateNormal;
            return;
        }

        // This is reached only in the idle state: the first byte after Decode resets the state
        // becomes the marker and is not written.
        state.pendingByte = b;
        state.mode = LzhDecoder.RunState.StateNormal;
        return;
    }

    private static byte[]
    CreateWindow(
        int size
    )
    {
        int index;
        var window = new byte[size];

        index = 0;
        // The 32 × 96 pairs fill the first 6144 bytes. The loop below then adds 256 groups of four
        // identical bytes, which ends at exactly 7168.
        for (int j = 0; j < 32; j++) {
            for (int i = 0; i < 96; i++) {
                window[index++] = (byte)j;
                window[index++] = (byte)i;
            }
        }

        for (int i = 0; index < 7168 && i < 256; i++) {
            window[index++] = (byte)i;
            window[index++] = (byte)i;
            window[index++] = (byte)i;
            window[index++] = (byte)i;
        }

        return window;
    }

    private int
    ReadDistance(
        int count
    )
    {
        int distance;
        int bits, i;
        distance = 0;
        i = count;
        // Each tree symbol is shifted in as a three-bit group, most significant first, and the
        // result is offset by one. With count 2 and symbols 1 and 5, distance is (1 << 3 | 5) + 1
        // = 14.
        while (i > 0) {
            bits = this.distanceDecoder.DecodeSymbol();
            distance <<= 3;
            distance |= bits;
            i--;
        }

        distance++;

        return distance;
    }

    private int
    ReadLength(
        short symbol,
        out int
            distanceBits
    )
    {
        int length, code;
        int
        continueMask = 4;
        // The first group comes from the symbol itself: symbol 265 gives code 9, so distanceBits
        // is 2 and the group is 1. A group with bit 2 clear ends the length, and only its low two
        // bits are kept, so 265 yields a length of 1 + 2 = 3.
        bool first = symbol >= 0;
        distanceBits = 0;

        length = 0;
        while (true) {
            if (first == true) {
                code = symbol - 256;
                first = false;
                distanceBits = (code / 8) + 1;
                code = code % 8;
            } else
                code = this.lengthDecoder.DecodeSymbol();

            bool last = ((code & continueMask) == 0);
            code &= ~continueMask;
            length <<= 2;
            length |= code;
            if (last == true)
                break;
        }

        length += 2;

        return length;
    }

    private struct RunState
    {
        public byte
        pendingByte;

        public byte
        runLength;

        public byte
        mode;

        public static byte StateIdle = 100;

        public static byte StateNormal = 0;

        public static byte StateMarker = 1;

        public static byte StateRun = 2;

    }
}
