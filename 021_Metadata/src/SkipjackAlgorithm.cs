/// <summary>
/// Provides a SymmetricAlgorithm for a cipher with 4-byte blocks and 10-byte keys, set to ECB with
/// no padding. CreateEncryptor and CreateDecryptor ignore the IV and hand the key to a
/// SkipjackTransform, which runs ProcessBlock over each 4-byte block. ProcessBlock treats a block
/// as two 16-bit words and applies 24 keyed rounds alternating between them through RoundFunction,
/// a byte-level keyed mixer over fTable; decryption is the same routine with the round counter
/// running down.
/// </summary>
internal sealed class SkipjackAlgorithm : System.Security.Cryptography.SymmetricAlgorithm {
    /// <summary>
    /// Byte substitution table read by RoundFunction; its indexes range from 0 to 255.
    /// </summary>
    private static byte[] fTable;
    public SkipjackAlgorithm() {
        LegalBlockSizesValue = new System.Security.Cryptography.KeySizes[]{new System.Security.Cryptography.KeySizes(32, 32, 0)};
        LegalKeySizesValue = new System.Security.Cryptography.KeySizes[]{new System.Security.Cryptography.KeySizes(80, 80, 0)};
        BlockSizeValue = 32;
        KeySizeValue = 80;
        ModeValue = System.Security.Cryptography.CipherMode.ECB;
        PaddingValue = System.Security.Cryptography.PaddingMode.None;
    }
    public override System.Security.Cryptography.ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV) {
        return new SkipjackAlgorithm.SkipjackTransform(rgbKey, false);
    }
    public override System.Security.Cryptography.ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV) {
        return new SkipjackAlgorithm.SkipjackTransform(rgbKey, true);
    }
    public override void GenerateIV() {
        throw new System.NotSupportedException();
    }
    public override void GenerateKey() {
        throw new System.NotSupportedException();
    }
    /// <summary>
    /// Splits word into two bytes and runs four mixing steps through fTable, each XORing in a key
    /// byte whose index cycles modulo 10; round 3 uses key bytes 2, 3, 4 and 5. The last two bytes
    /// form the result, high byte first.
    /// </summary>
    private static ushort RoundFunction(byte[] key, int round, ushort word) {
        byte g2, g3, g4, g5;
        byte g1 = (byte)(word >> 8);
        g2 = (byte)word;
        g3 = (byte)(fTable[g2 ^ key[4 * round % 10]] ^ g1);
        g4 = (byte)(fTable[g3 ^ key[(4 * round + 1) % 10]] ^ g2);
        g5 = (byte)(fTable[g4 ^ key[(4 * round + 2) % 10]] ^ g3);
        byte g6 = (byte)(fTable[g5 ^ key[(4 * round + 3) % 10]] ^ g4);
        return (ushort)((g5 << 8) + g6);
    }
    private static void ProcessBlock(byte[] key, byte[] input, int inputOffset, byte[] output, int outputOffset, bool encrypt) {
        int step, round;
        if (encrypt) {
            step = 1;
            round = 0;
        } else {
            step = -1;
            round = 23;
        }
        // Big-endian: the first two bytes form left, the next two right.
        ushort left = (ushort)((input[inputOffset] << 8) + input[inputOffset + 1]);
        ushort right = (ushort)((input[inputOffset + 2] << 8) + input[inputOffset + 3]);
        for (int i = 0; i < 12; i++) {
            // The round counter is XORed in alongside the round output.
            right ^= (ushort)(RoundFunction(key, round, left) ^ round);
            round += step;
            left ^= (ushort)(RoundFunction(key, round, right) ^ round);
            round += step;
        }
        // Writing right before left swaps the halves, which lets decryption, starting from round
        // 23 and stepping down, undo each step in reverse order.
        output[outputOffset] = (byte)(right >> 8);
        output[outputOffset + 1] = (byte)right;
        output[outputOffset + 2] = (byte)(left >> 8);
        output[outputOffset + 3] = (byte)left;
    }
    private sealed class SkipjackTransform : System.Security.Cryptography.ICryptoTransform, System.IDisposable {
        private byte[] key;
        private bool encrypt;
        public SkipjackTransform(byte[] key, bool encrypt) {
            this.key = key;
            this.encrypt = encrypt;
        }
        public int InputBlockSize {
            get {
                return 4;
            }
        }
        public int OutputBlockSize {
            get {
                return 4;
            }
        }
        public bool CanTransformMultipleBlocks {
            get {
                return true;
            }
        }
        public bool CanReuseTransform {
            get {
                return true;
            }
        }
        public void Dispose() {
        }
        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
            // Only whole 4-byte blocks are accepted, and TransformFinalBlock goes through this
            // check too, so a partial final block throws.
            if (inputCount % 4 != 0) {
                throw new System.ArgumentOutOfRangeException();
            }
            for (int i = 0; i < inputCount; i += 4) {
                SkipjackAlgorithm.ProcessBlock(key, inputBuffer, inputOffset + i, outputBuffer, outputOffset + i, encrypt);
            }
            return inputCount;
        }
        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount) {
            byte[] output = new byte[inputCount];
            TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
            return output;
        }
    }
}
