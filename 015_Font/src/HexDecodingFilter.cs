/// <summary>
/// Filters a byte stream one input byte at a time. It either pairs ASCII hex digits into bytes, or
/// reads binary input as six-byte headers each followed by a run of data bytes. Each byte produced
/// passes through a StreamCipher in Eexec mode into a growing ByteWriter. The mode is read from the
/// context's GetFlagA() on every byte. When the host is notified, the written bytes are copied into
/// an exact-size array for GetOutput. Reset installs a fresh cipher and clears the counters and the
/// header.
/// </summary>
internal sealed class HexDecodingFilter : GuardedDecoder {
    private StreamCipher cipher;

    private ByteWriter writer;

    private byte[] output;

    /// <summary>
    /// Bytes left in the current binary run. At zero or below, the next bytes are read as a header;
    /// int.MaxValue marks input without headers.
    /// </summary>
    private int remaining;

    /// <summary>
    /// Header bytes gathered so far; six complete a header.
    /// </summary>
    private System.Collections.Generic.List<byte> header;

    private int nibbleCount;

    private byte[] nibbles = new byte[2];
    public HexDecodingFilter(ParseOptions options, GuardedDecoder inner) : base(options, inner) {
        Suffixes = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183000)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183025)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183055)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183076))};
        Prefixes = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183101))};
        header = new System.Collections.Generic.List<byte>(6);
    }

    public byte[] GetOutput() {
        return output;
    }

    public override void Reset() {
        cipher = new StreamCipher(StreamCipher.CodeMode.Eexec);
        remaining = 0;
        header.Clear();
        nibbleCount = 0;
        writer = null;
        base.Reset();
    }

    /// <summary>
    /// Copies exactly the written length, then drops the writer so the next Advance starts a new
    /// one.
    /// </summary>
    protected override void NotifyHost() {
        output = new byte[writer.GetLength()];
        System.Array.Copy(writer.GetBuffer(), 0, output, 0, writer.GetLength());
        writer = null;
        base.NotifyHost();
    }

    protected override void Advance(int index) {
        bool emit = false;
        byte value = Input[index];
        // The writer is created on the first byte after a reset or notification, with its size
        // taken from the input left.
        if (writer == null) {
            if (GetContext().GetFlagA()) {
                writer = new ByteWriter(Input.Length - index / 2);
            } else {
                writer = new ByteWriter(Input.Length - index);
            }
        }
        // In hex mode, characters that are not hex digits are skipped and every second digit
        // completes a byte, high nibble first: 4 then F gives 16 * 4 + 15 = 79.
        if (GetContext().GetFlagA()) {
            byte nibble;
            if (TryParseHexDigit(Input[index], out nibble)) {
                nibbles[nibbleCount++] = nibble;
                if (nibbleCount >= 2) {
                    value = (byte)(16 * nibbles[0] + nibbles[1]);
                    emit = true;
                    nibbleCount = 0;
                }
            }
        } else if (remaining <= 0) {
            // A header must start with 128 followed by 1 or 2. Otherwise the rest of the input is
            // taken as raw data, and a first byte already held back is written ahead of the
            // current one.
            if (header.Count == 0 && Input[index] != 128 || header.Count == 1 && Input[index] != 2 && Input[index] != 1) {
                remaining = int.MaxValue;
                emit = true;
                if (header.Count == 1) {
                    writer.Write(cipher.Encrypt(header[0]));
                }
            }
            header.Add(Input[index]);
            // The last four header bytes give the run length, least significant first: 16, 1, 0, 0
            // gives 272.
            if (header.Count == 6) {
                remaining = header[5] << 24;
                remaining += header[4] << 16;
                remaining += header[3] << 8;
                remaining += header[2];
                header.Clear();
            }
        } else {
            emit = true;
        }
        // Only in binary mode does an emitted byte count against the run.
        if (emit) {
            writer.Write(cipher.Encrypt(value));
            if (!GetContext().GetFlagA()) {
                remaining--;
            }
        }
        base.Advance(index);
    }

    /// <summary>
    /// Accepts 0-9, A-F and a-f and returns values 0 to 15; any other byte returns false and leaves
    /// the byte itself in digit.
    /// </summary>
    private static bool TryParseHexDigit(byte character, out byte digit) {
        digit = character;
        if (digit >= 48 && digit <= 57) {
            digit = (byte)(digit - 48);
            return true;
        }
        if (digit >= 65 && digit <= 70) {
            digit = (byte)(digit - 55);
            return true;
        }
        if (digit >= 97 && digit <= 102) {
            digit = (byte)(digit - 87);
            return true;
        }
        return false;
    }
}
