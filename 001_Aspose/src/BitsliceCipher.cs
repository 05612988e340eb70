/// <summary>
/// Builds a table of dimensionX 16-bit values by passing every dimensionZ-bit input through a
/// key-driven network of masked word swaps, processed bit-sliced. Transform spreads the rotated
/// inputs into one bit vector per bit position. PermuteBits runs each vector through groups of
/// SwapBitBlocks stages, with the base class's ApplyTransform between the groups. Transform then
/// reads entry i back from bit i of every vector.
/// </summary>
internal sealed class BitsliceCipher : BitPermutationBase {
    internal BitsliceCipher(int sizeX, int sizeY, int sizeZ) : base(sizeX, sizeY, sizeZ) {}

    /// <summary>
    /// Swaps, between each word i and its partner i + 2^level, exactly the bits set in the next
    /// mask, because (a ^ b) &amp; m marks the differing bits to exchange. Each call pairs 32 words
    /// and so uses only masks[0..31]: level 0 pairs 0-1, 2-3 and so on, while level 5 pairs 0-32
    /// through 31-63. Example: a = 0b10, b = 0b01 and m = 0b01 give diff 0b01, so a becomes 0b11
    /// and b becomes 0b00.
    /// </summary>
    internal static void SwapBitBlocks(ulong[] data, ulong[] masks, int level) {
        int index, block, stride;
        ulong diff;
        int maskIndex = 0;
        stride = 1 << level;

        block = 0;
        while (block < 64) {
            for (index = block; index < block + stride; index++) {
                diff = data[index] ^ data[index + stride];
                diff &= masks[maskIndex++];

                data[index] ^= diff;
                data[index + stride] ^= diff;
            }
            block += stride * 2;
        }
    }

    /// <summary>
    /// Each stage reads 256 key bytes, for 23 stages in all (6, 6, 5 and 6 per group). Direction 0
    /// walks forward from audy * 2 + 40. Any other direction starts (2 * dimensionZ - 2) blocks of
    /// 256 later and walks backward. The state is 64 words, so vector must hold at least 512 bytes.
    /// </summary>
    private void PermuteBits(byte[] vector, byte[] key, int direction) {
        int round;
        ulong[] state = new ulong[64];
        int keyOffset;
        ulong[] masks = new ulong[64];
        BinaryFieldHelper.ReadUInt64Array(vector, 0, state, 0, 64);

        int j;
        int step;

        if (direction == 0) {
            step = 256;
            keyOffset = audy * 2 + 40;
        }
        else {
            step = -256;
            keyOffset = audy * 2 + 40 + (2 * dimensionZ - 2) * 256;
        }

        BitPermutationBase.ApplyTransform(state, state);

        round = 0;
        for (; round <= 5; round++) {
            j = 0;
            for (; j < 64; j++) {
                // The outer groups load 64 32-bit values and pass them through ApplyTransform
                // before use, while the middle groups read 32 ready-made 64-bit masks directly.
                masks[j] = BinaryFieldHelper.ReadUInt32(key, keyOffset + j * 4);
            }
            BitPermutationBase.ApplyTransform(masks, masks);
            SwapBitBlocks(state, masks, round);
            keyOffset += step;
        }

        BitPermutationBase.ApplyTransform(state, state);

        round = 0;
        for (; round <= 5; round++) {
            BinaryFieldHelper.ReadUInt64Array(key, keyOffset, masks, 0, 32);
            SwapBitBlocks(state, masks, round);
            keyOffset += step;
        }

        round = 4;
        for (; round >= 0; round--) {
            BinaryFieldHelper.ReadUInt64Array(key, keyOffset, masks, 0, 32);
            SwapBitBlocks(state, masks, round);
            keyOffset += step;
        }

        BitPermutationBase.ApplyTransform(state, state);

        round = 5;
        for (; round >= 0; round--) {
            j = 0;
            for (; j < 64; j++) {
                masks[j] = BinaryFieldHelper.ReadUInt32(key, keyOffset + j * 4);
            }
            BitPermutationBase.ApplyTransform(masks, masks);
            SwapBitBlocks(state, masks, round);
            keyOffset += step;
        }

        BitPermutationBase.ApplyTransform(state, state);

        BinaryFieldHelper.WriteUInt64Array(vector, 0, state, 0, 64);
    }

    internal override void Transform(ushort[] output, byte[] key) {
        int index;
        ushort value;
        int bitIndex;
        byte[][] vectors = new byte[dimensionZ][];
        int row, vectorIndex, level;

        for (row = 0; row < dimensionZ; row++) {
            for (int k = 0; k < (1 << dimensionZ) / 8; k++) {
                vectors[row] = new byte[(1 << dimensionZ) / 8];
            }
        }

        // Bit b of the rotated value v lands in bit v % 8 of byte v / 8 of vector b, so vector b
        // lists bit b of every input in input order.
        for (value = 0; value < 1 << dimensionZ; value++) {
            ushort rotated = BinaryFieldHelper.RotateLeft16(value, dimensionZ);
            for (bitIndex = 0; bitIndex < dimensionZ; bitIndex++) {
                vectors[bitIndex][value / 8] |= (byte)((rotated >> bitIndex & 1) << value % 8);
            }
        }
        for (vectorIndex = 0; vectorIndex < (int) dimensionZ; vectorIndex++) {
            // Only direction 0 is used here.
            this.PermuteBits(vectors[vectorIndex], key, 0);
        }

        // Level runs downward with a shift before each OR, so vector dimensionZ - 1 supplies the
        // top bit. Example: with dimensionZ 3 and bits 1, 0, 1 from vectors 2, 1, 0, the output is
        // 0b101 = 5.
        for (index = 0; index < (int) dimensionX; index++) {
            output[index] = 0;
            for (level = dimensionZ - 1; level >= 0; level--) {
                output[index] <<= 1;
                output[index] |= (ushort)(vectors[level][index / 8] >> index % 8 & 1);
            }
        }
    }
}
