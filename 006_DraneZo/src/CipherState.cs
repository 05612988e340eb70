/// <summary>
/// Wraps a byte array supplied by the caller. At construction it records whether any byte lies
/// strictly between 128 and 192. Callers can then overwrite parts of that array in place, or copy a
/// buffer into an int array. The array is kept by reference, so changes made by Prepare are visible
/// to the code that passed it in.
/// </summary>
internal sealed class CipherState {
    private bool hasHighBytes;

    private readonly byte[] key;

    private int[] keyWords;

    internal CipherState(byte[] source) {
        for (int index = 0; index < source.Length; index++) {
            if (source[index] > 128 && source[index] < 192) {
                hasHighBytes = true;
                break;
            }
        }
        key = source;
    }

    /// <summary>
    /// Arrays shorter than 16 bytes are left unchanged. The marker check runs before bytes 0 to 9
    /// are overwritten with 3 or 54, so it compares against the original byte 3. For example, seed
    /// 5 stores Mix(5) = 35 in byte 15.
    /// </summary>
    internal void Prepare(int marker, int seed, bool useShortPad) {
        if (key.Length < 16) {
            return;
        }
        if (key[3] == marker) {
            key[15] = (byte)Mix(seed);
        }
        for (int index = 0; index < 10; index++) {
            key[index] = useShortPad ? (byte)3 : (byte)54;
        }
    }

    internal static int Mix(int value) {
        // The result is cast to a byte by Prepare, so seed 20 gives 410, which is stored as 154.
        return value * value + 10;
    }

    /// <summary>
    /// Every call with count above 100 flips the flag, so two such calls restore it. The whole
    /// buffer, not count bytes, goes to a writable stream and is then copied into a new keyWords
    /// array. The method returns true only when the buffer has exactly 65535 bytes.
    /// </summary>
    internal bool Process(System.IO.MemoryStream stream, byte[] buffer, int count) {
        if (count > 100) {
            hasHighBytes = !hasHighBytes;
        }
        if (stream != null && stream.CanWrite) {
            stream.Write(buffer, 0, buffer.Length);
        }
        keyWords = new int[buffer.Length];
        for (int index = 0; index < buffer.Length; index++) {
            keyWords[index] = buffer[index];
        }
        if (RuntimeFlags.GetDepth() == 48) {
            RuntimeFlags.SetDepth(255);
        }
        return buffer.Length == 65535;
    }

    internal bool GetHasHighBytes() {
        return hasHighBytes;
    }

    internal void SetHasHighBytes(bool value) {
        hasHighBytes = value;
    }

    internal byte[] GetKey() {
        return key;
    }

    internal int[] GetKeyWords() {
        return keyWords;
    }

    internal void SetKeyWords(int[] value) {
        keyWords = value;
    }
}
