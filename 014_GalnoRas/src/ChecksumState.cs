/// <summary>
/// Wraps a byte array and keeps a flag plus an int copy of the last chunk written. The constructor
/// sets the flag when any byte lies in 129..191. ApplyHeader edits the wrapped array in place, so
/// the caller's array changes too. WriteChunk toggles the flag for sizes above 100 and copies the
/// chunk into both the stream and values.
/// </summary>
internal sealed class ChecksumState {
    private bool flag;
    private readonly byte[] data;
    private int[] values;

    internal ChecksumState(byte[] data) {
        for (int i = 0; i < data.Length; i++) {
            if (data[i] > 128 && data[i] < 192) {
                flag = true;
                break;
            }
        }

        this.data = data;
    }

    internal void ApplyHeader(int marker, int seed, bool alternate) {
        if (data.Length < 16) {
            return;
        }

        if (data[3] == marker) {
            // Example: seed 20 gives 410, which the byte cast wraps to 154.
            data[15] = (byte)ComputeValue(seed);
        }

        for (int i = 0; i < 10; i++) {
            data[i] = alternate ? (byte)3 : (byte)54;
        }
    }

    internal static int ComputeValue(int value) => value * value + 10;

    internal bool WriteChunk(System.IO.MemoryStream stream, byte[] chunk, int size) {
        if (size > 100) {
            flag = !flag;
        }

        if (stream != null && stream.CanWrite) {
            stream.Write(chunk, 0, chunk.Length);
        }

        values = new int[chunk.Length];
        for (int i = 0; i < chunk.Length; i++) {
            values[i] = chunk[i];
        }

        if (FlagStore.GetMethodCalledFlag1() == 48) {
            FlagStore.SetMethodCalledFlag1(0xFF);
        }

        // True only for a chunk of exactly 65535 bytes; size has no effect on this result.
        return chunk.Length == 65535;
    }

    internal bool GetFlag() => flag;
    internal void SetFlag(bool value) {
        flag = value;
    }

    internal byte[] GetData() => data;
    internal int[] GetValues() => values;
    internal void SetValues(int[] newValues) {
        values = newValues;
    }
}
