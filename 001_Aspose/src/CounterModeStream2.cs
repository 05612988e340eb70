/// <summary>
/// Derives an output byte stream from a MAC using a pipeline with an optional counter. SetInput
/// keys the MAC and records the fixed input, the counter width and the output limit; it must run
/// before Transform. Transform first uses the unused tail of the last block, then generates new
/// blocks. GenerateBlock advances a chain value by MACing the previous one, or the fixed input for
/// the first block. It then outputs the MAC of the chain value, the optional counter and the fixed
/// input. The generated field counts bytes handed out across all calls.
/// </summary>
internal sealed class CounterModeStream2 : IReaderSource, StreamBase {
    private readonly AlgorithmSpec mac;
    private readonly int blockSize;
    private byte[] fixedInput;
    private int maxLength;
    private byte[] counterBytes;
    private bool useCounter;
    private int generated;
    private byte[] pipelineValue;
    private byte[] output;
    public CounterModeStream2(AlgorithmSpec mac) {
        this.mac = mac;
        blockSize = mac.Length();
        pipelineValue = new byte[blockSize];
        output = new byte[blockSize];
    }
    public void SetInput(ByteSequenceBase parameters) {
        CipherKeyMaterial material = parameters as CipherKeyMaterial;
        if (material == null) {
            throw new System.ArgumentException(StringTable.GetString(-301795390));
        }
        mac.Attach(new ByteBuffer9(material.GetKey()));
        fixedInput = material.GetIv();
        int counterBits = material.GetKeySize();
        counterBytes = new byte[counterBits / 8];
        if (material.IsIvEnabled()) {
            // Example: a 32-byte block with 8 counter bits allows 32 << 8 = 8192 bytes. Once
            // counterBits reaches the leading zero count of blockSize (26 for 32), the shift would
            // overflow, so the limit becomes int.MaxValue.
            maxLength = counterBits >= BitOperations.LeadingZeroCount(blockSize) ? int.MaxValue : blockSize << counterBits;
        } else {
            maxLength = int.MaxValue;
        }
        useCounter = material.IsIvEnabled();
        generated = 0;
    }
    public AlgorithmSpec GetReader() {
        return mac;
    }
    public IByteStream Source() {
        return (mac as StreamCodec)?.GetByteStream();
    }
    public int Transform(byte[] destination, int offset, int length) {
        // The requested length is counted before any output. With a limit of 8192, generated at
        // 8000 and length 192, the call throws.
        if (generated >= maxLength - length) {
            throw new ProcessingBaseException(StringTable.GetString(-301795546) + maxLength.ToString() + StringTable.GetString(-301790749));
        }
        int remaining = length;
        int positionInBlock = generated % blockSize;
        // A non-zero remainder means the previous call stopped in the middle of a block, so the
        // rest of output is used first.
        if (positionInBlock != 0) {
            int count = System.Math.Min(blockSize - positionInBlock, remaining);
            System.Array.Copy(output, positionInBlock, destination, offset, count);
            generated += count;
            remaining -= count;
            offset += count;
        }
        while (remaining > 0) {
            GenerateBlock();
            int count = System.Math.Min(blockSize, remaining);
            System.Array.Copy(output, 0, destination, offset, count);
            generated += count;
            remaining -= count;
            offset += count;
        }
        return length;
    }
    private void GenerateBlock() {
        if (generated == 0) {
            mac.ProcessBytes(fixedInput, 0, fixedInput.Length);
            mac.DoFinal(pipelineValue, 0);
        } else {
            mac.ProcessBytes(pipelineValue, 0, pipelineValue.Length);
            mac.DoFinal(pipelineValue, 0);
        }
        mac.ProcessBytes(pipelineValue, 0, pipelineValue.Length);
        if (useCounter) {
            // Blocks are numbered from 1. At generated 64 with 32-byte blocks the counter is 3. It
            // is written big-endian into the counter bytes, so a two-byte counter becomes 00 03.
            int counter = generated / blockSize + 1;
            int size = counterBytes.Length;
            if (size < 1 || size > 4) {
                throw new System.InvalidOperationException(StringTable.GetString(-301795469));
            }
            if (size == 4) {
                counterBytes[0] = (byte)(counter >> 24);
            }
            if (size >= 3) {
                counterBytes[size - 3] = (byte)(counter >> 16);
            }
            if (size >= 2) {
                counterBytes[size - 2] = (byte)(counter >> 8);
            }
            counterBytes[size - 1] = (byte)counter;
            mac.ProcessBytes(counterBytes, 0, size);
        }
        mac.ProcessBytes(fixedInput, 0, fixedInput.Length);
        mac.DoFinal(output, 0);
    }
}
