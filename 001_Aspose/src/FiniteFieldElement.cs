/// <summary>
/// Wraps a validated odd degree with its BinaryField and word count, and routes word-array
/// operations to BitSetHelper or to the field.
/// </summary>
internal sealed class FiniteFieldElement
{
    internal FiniteFieldElement(int degree) {
        // The mask needs bit 0 set and bits 16 to 31 clear, so only odd degrees below 65536 pass;
        // 163 passes, 164 throws.
        if ((degree & 4294901761L) != 1L) {
            throw new System.ArgumentException();
        }
        field = BitSetHelper.anu.uve(degree);
        this.degree = degree;
        wordCount = BitSetHelper.WordCount(degree);
    }

    internal void Add(ulong[] x, ulong[] z) {
        BitSetHelper.ShiftWords(wordCount, x, 0, z, 0);
    }

    internal void Negate(ulong[] z) {
        BitSetHelper.FillWords(wordCount, z, 0);
    }

    internal ulong[] Create() {
        return BitSetHelper.CreateWords(wordCount);
    }

    internal ulong Inner(ulong[] x, ulong[] y) {
        return BitSetHelper.ReduceWords(wordCount, x, 0, y, 0);
    }

    internal void Multiply(ulong[] x, ulong[] y, ulong[] z) {
        field.Multiply(x, 0, y, 0, z, 0);
    }

    internal void Decode(BlockEncryptor source, ulong[] z) {
        byte[] buffer = new byte[wordCount << 3];
        source.FinishBlock(buffer, BitPacking.GetByteCount(degree));
        ByteConverter2.bujl(buffer, 0, z);
        // Keeps only the low degree & 63 bits of the top word; for degree 163 that is 35 bits.
        // Because the degree is odd, the mask is never zero.
        z[wordCount - 1] &= (1ul << (degree & 63)) - 1ul;
    }

    private readonly BinaryField field;

    private readonly int degree;

    private readonly int wordCount;
}
