/// <summary>
/// Collects input bytes in a buffer and hands them to the wrapped cipher in a single ProcessBlock
/// call when FinishHash runs. The incremental methods return nothing. Initialize resets the state,
/// initializes the cipher and sizes the buffer from the cipher's Offset value. Input beyond the
/// buffer size throws. FinishHash and Reset clear the buffer, so the instance can be reused without
/// calling Initialize again.
/// </summary>
internal sealed class BufferedHashTransform : PositionMath {
    private readonly CipherBase5 cipher;
    private byte[] buffer;
    private int bufferPosition;
    public BufferedHashTransform(CipherBase5 cipher) {
        this.cipher = cipher ?? throw new System.ArgumentNullException(StringTable.GetString(-301825066));
    }
    internal int GetBufferPosition() {
        return bufferPosition;
    }
    public override string GetAlgorithmName() {
        return cipher.AlgorithmName();
    }
    public override int GetHashSize() {
        return cipher.Offset();
    }
    public override int GetBlockSize(int mode) {
        return cipher.Length();
    }
    public override int GetPaddingSize(int mode) {
        return 0;
    }
    public override void Initialize(bool forEncryption, CipherParameters parameters) {
        Reset();
        cipher.Initialize(forEncryption, parameters);
        // When encrypting, the buffer gets one extra byte. For example, an Offset of 64 gives 65
        // bytes for encryption and 64 bytes for decryption.
        buffer = new byte[cipher.Offset() + (forEncryption ? 1 : 0)];
        bufferPosition = 0;
    }
    public override byte[] AppendByte(byte input) {
        ArgumentChecks.ThrowIf((bufferPosition >= buffer.Length), StringTable.GetString(-301825085));
        buffer[bufferPosition++] = input;
        return null;
    }
    public override int TransformByte(byte input, byte[] output, int outputOffset) {
        ArgumentChecks.ThrowIf((bufferPosition >= buffer.Length), StringTable.GetString(-301825085));
        buffer[bufferPosition++] = input;
        return 0;
    }
    public override byte[] AppendBytes(byte[] input, int offset, int length) {
        // A zero or negative length returns before the null check, so a null input with no length
        // is accepted.
        if (length < 1) {
            return null;
        }
        if (input == null) {
            throw new System.ArgumentNullException(StringTable.GetString(-301825258));
        }
        ArgumentChecks.ThrowIf((length > buffer.Length - bufferPosition), StringTable.GetString(-301825085));
        System.Array.Copy(input, offset, buffer, bufferPosition, length);
        bufferPosition += length;
        return null;
    }
    public override byte[] FinishHash() {
        // An empty buffer yields an empty array without calling the cipher.
        byte[] result = bufferPosition > 0 ? cipher.ProcessBlock(buffer, 0, bufferPosition) : System.Array.Empty<byte>();
        Reset();
        return result;
    }
    public override byte[] ComputeHash(byte[] input, int offset, int length) {
        AppendBytes(input, offset, length);
        return FinishHash();
    }
    public override void Reset() {
        // Before Initialize there is no buffer yet, so Reset does nothing; this is the case when
        // Initialize itself calls Reset the first time.
        if (buffer != null) {
            System.Array.Clear(buffer, 0, buffer.Length);
            bufferPosition = 0;
        }
    }
}
