/*
 * Stores a fixed-length sequence of bits packed into 64-bit words, with bit i held in words[i /
 * 64] at position i % 64. Vectors can be built from bytes, hex text or '0'/'1' text, and support
 * word and bit access, bitwise combination, appending and slicing. Bits past length in the last
 * word are kept at zero by TrimTo, and Equals, GetHashCode, AppendInPlace and the byte-level
 * copies all depend on that zero padding. The in-place operations replace the word array when they
 * grow the vector, while the static forms copy the left operand and run the in-place form on the
 * copy.
 */
using System;
using System.Text;

internal sealed class BitVector : IEquatable<BitVector>
{
    /// <summary>
    /// Sized by BitCapacity.exuy, so it can hold more bits than length; the bits beyond length are
    /// expected to be zero.
    /// </summary>
    private ulong[] words;
    /// <summary>
    /// Number of logical bits; bounds checks and trimming use this rather than the capacity of the
    /// word array.
    /// </summary>
    private int length;

    internal BitVector(int bitCount, bool value)
    {
        // A zero count leaves length at 0 with no words, which is the vector Empty returns.
        if (bitCount == 0)
        {
            words = new ulong[0];
            return;
        }

        int wordCount = BitCapacity.exuy(bitCount);
        words = new ulong[wordCount];
        ulong fill = value ? unchecked((ulong)(-1L)) : unchecked((ulong)0L);

        for (int i = 0; i < words.Length; i++)
        {
            words[i] = fill;
        }

        length = bitCount;

        // An all-ones fill also sets the padding bits past length, so they are cleared here; a
        // zero fill needs no trimming.
        if (value)
        {
            TrimTo(length);
        }
    }

    internal BitVector(BitVector source, int extraBits)
    {
        // The added bits read as zero because the new array starts zeroed and only the source
        // words are copied into its front.
        length = source.GetLength() + extraBits;
        words = new ulong[BitCapacity.exuy(length)];
        Array.Copy(source.words, words, source.words.Length);
    }

    internal BitVector(int bitCount)
    {
        int wordCount = BitCapacity.exuy(bitCount);
        words = new ulong[wordCount];
        length = bitCount;
    }

    internal BitVector(BitVector source)
    {
        words = new ulong[source.words.Length];
        Array.Copy(source.words, words, words.Length);
        length = source.GetLength();
    }

    internal BitVector(byte[] bytes)
    {
        length = bytes.Length * 8;
        int wordCount = BitCapacity.exuy(length);
        words = new ulong[wordCount];
        // Buffer.BlockCopy copies raw memory, so on a little-endian platform byte 0 fills bits 0
        // to 7 and byte 8 starts word 1.
        Buffer.BlockCopy(bytes, 0, words, 0, bytes.Length);
    }

    internal BitVector(byte[] bytes, int bitCount, int extraBits)
    {
        int byteCount = BitCapacity.exux(bitCount);

        if (byteCount > bytes.Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-844441875));
        }

        length = extraBits + bitCount;
        int wordCount = BitCapacity.exuy(length);
        words = new ulong[wordCount];
        Buffer.BlockCopy(bytes, 0, words, 0, byteCount);
        // Only the bytes needed for bitCount were copied, and this clears any bits of the last
        // byte above bitCount, while the extraBits tail stays zero as allocated.
        TrimTo(bitCount);
    }

    internal int GetLength()
    {
        return length;
    }

    /// <summary>
    /// Zeroes every bit from bitCount upward, in the word that holds bitCount and in all later
    /// words. With two words and bitCount 70, wordIndex is 1 and bitIndex is 6, so words[1] is
    /// masked with 0x3F and only bits 64 to 69 survive.
    /// </summary>
    private void TrimTo(int bitCount)
    {
        // There is nothing to clear with no words, a zero or negative bitCount, or a bitCount that
        // already covers the whole array.
        if (words.Length == 0 || bitCount <= 0 || bitCount >= words.Length * 64)
        {
            return;
        }

        int wordIndex = bitCount / 64;
        int bitIndex = bitCount % 64;

        if (bitIndex == 0)
        {
            if (wordIndex == words.Length)
            {
                return;
            }
        }

        // When bitIndex is 0 the mask is 0, so the whole word at wordIndex is cleared; bitCount 64
        // with two words clears words[1] entirely.
        ulong mask = (1ul << bitIndex) - 1;
        words[wordIndex] &= mask;

        for (int i = wordIndex + 1; i < words.Length; i++)
        {
            words[i] = 0;
        }
    }

    /// <summary>
    /// Reads count bytes from offset into a vector of count * 8 bits, in the same byte order as the
    /// byte-array constructor.
    /// </summary>
    internal static BitVector FromBytesAt(byte[] bytes, int offset, int count)
    {
        var result = new BitVector(count * 8);
        Buffer.BlockCopy(bytes, offset, result.words, 0, count);
        return result;
    }

    internal static BitVector FromBinaryString(string text)
    {
        if (text.Length == 0)
        {
            return Empty();
        }

        int count = text.Length;
        var result = new BitVector(count);
        // The text is read from its end, so the last character becomes bit 0, and any character
        // other than '1' gives a zero bit; "110" yields words[0] = 6 with length 3.
        int index = count - 1;
        int bit = 0;

        while (index >= 0)
        {
            if (text[index] == '1')
            {
                result.words[bit / 64] |= 1ul << bit % 64;
            }

            index--;
            bit++;
        }

        return result;
    }

    /// <summary>
    /// A zero bitCount returns an empty vector before the string is checked. Otherwise the string
    /// must have an even length and enough byte pairs to cover bitCount as counted by
    /// BitCapacity.exux. The bytes from HashSeedSource.cdxv are then trimmed to bitCount by the
    /// three-argument constructor.
    /// </summary>
    internal static BitVector FromHexStringAt(string hex, int bitCount)
    {
        if (bitCount == 0)
        {
            return Empty();
        }

        if (hex.Length % 2 != 0)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844441930), StringTable5.Lookup(-844441766)));
        }

        if (bitCount < 0 || BitCapacity.exux(bitCount) > hex.Length / 2)
        {
            throw new IndexOutOfRangeException(string.Format(StringTable5.Lookup(-844441750), StringTable5.Lookup(-844441844)));
        }

        return new BitVector(HashSeedSource.cdxv(hex), bitCount, 0);
    }

    /// <summary>
    /// Unlike FromHexStringAt, the length is eight bits for every byte returned by
    /// HashSeedSource.cdxv, with no trimming.
    /// </summary>
    internal static BitVector FromHexString(string hex)
    {
        if (hex.Length % 2 != 0)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844441930), StringTable5.Lookup(-844441766)));
        }

        return new BitVector(HashSeedSource.cdxv(hex));
    }

    /// <summary>
    /// Returns a whole stored word. bitIndex must be a multiple of 64, and all 64 bits must lie
    /// within length; for length 100 only bitIndex 0 passes, since 64 + 64 exceeds 100.
    /// </summary>
    internal ulong GetWord(int bitIndex)
    {
        if (bitIndex < 0 || bitIndex + 64 > GetLength())
        {
            throw new ArgumentOutOfRangeException(string.Format(StringTable5.Lookup(-844441750), StringTable5.Lookup(-844769391)));
        }

        if (bitIndex % 64 != 0)
        {
            throw new ArgumentException(StringTable5.Lookup(-844441828));
        }

        int wordIndex = bitIndex / 64;
        ulong word = words[wordIndex];
        return word;
    }

    /// <summary>
    /// Follows the same rules as GetWord; because the whole word must lie within length, the write
    /// cannot touch padding bits.
    /// </summary>
    internal void SetWord(int bitIndex, ulong value)
    {
        if (bitIndex < 0 || bitIndex + 64 > GetLength())
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844441661), StringTable5.Lookup(-844441656));
        }

        if (bitIndex % 64 != 0)
        {
            throw new ArgumentException(StringTable5.Lookup(-844441828));
        }

        int wordIndex = bitIndex / 64;
        words[wordIndex] = value;
    }

    internal static BitVector Empty()
    {
        return new BitVector(0, false);
    }

    internal static BitVector CreateZeroBit()
    {
        return new BitVector(1, false);
    }

    internal static BitVector CreateZeros(int bitCount)
    {
        return new BitVector(bitCount, false);
    }

    internal static BitVector CreateOneBit()
    {
        return new BitVector(1, true);
    }

    internal static BitVector CreateOnes(int bitCount)
    {
        return new BitVector(bitCount, true);
    }

    /// <summary>
    /// Zeroes every stored bit but keeps length.
    /// </summary>
    internal void Clear()
    {
        Array.Clear(words, 0, words.Length);
    }

    internal byte[] ToBytes()
    {
        if (words.Length == 0 || GetLength() == 0)
        {
            return new byte[0];
        }

        // The byte count is BitCapacity.exux of length, and the bytes are the raw word memory, in
        // the same order the byte-array constructor reads them.
        var bytes = new byte[BitCapacity.exux(GetLength())];
        Buffer.BlockCopy(words, 0, bytes, 0, bytes.Length);
        return bytes;
    }

    /// <summary>
    /// Grows length by extraBits into a fresh zeroed array with the old words at its front, so the
    /// new bits read as zero; zero or negative counts do nothing.
    /// </summary>
    internal void Extend(int extraBits)
    {
        if (extraBits <= 0)
        {
            return;
        }

        length = GetLength() + extraBits;
        var extended = new ulong[BitCapacity.exuy(length)];
        Array.Copy(words, extended, words.Length);
        words = extended;
    }

    internal static BitVector Xor(BitVector left, BitVector right)
    {
        var result = new BitVector(left);
        result.XorInPlace(right);
        return result;
    }

    /// <summary>
    /// If other is longer, this vector is first extended to the length of other. The loop then
    /// touches only the words of other, so bits past them are XORed with nothing and keep their
    /// values.
    /// </summary>
    internal void XorInPlace(BitVector other)
    {
        if (GetLength() < other.GetLength())
        {
            Extend(other.GetLength() - GetLength());
        }

        for (int i = 0; i < other.words.Length; i++)
        {
            words[i] ^= other.words[i];
        }
    }

    internal static BitVector Or(BitVector left, BitVector right)
    {
        var result = new BitVector(left);
        result.OrInPlace(right);
        return result;
    }

    /// <summary>
    /// Grows and combines the same way as XorInPlace; bits past the words of other are left as they
    /// were.
    /// </summary>
    internal void OrInPlace(BitVector other)
    {
        if (GetLength() < other.GetLength())
        {
            Extend(other.GetLength() - GetLength());
        }

        for (int i = 0; i < other.words.Length; i++)
        {
            words[i] |= other.words[i];
        }
    }

    internal static BitVector And(BitVector left, BitVector right)
    {
        var result = new BitVector(left);
        result.AndInPlace(right);
        return result;
    }

    /// <summary>
    /// After the word-wise AND, TrimTo clears any bits of this vector past the length of other,
    /// which matches an AND with zeros there; length ends as the larger of the two.
    /// </summary>
    internal void AndInPlace(BitVector other)
    {
        if (GetLength() < other.GetLength())
        {
            Extend(other.GetLength() - GetLength());
        }

        for (int i = 0; i < other.words.Length; i++)
        {
            words[i] &= other.words[i];
        }

        if (GetLength() > other.GetLength())
        {
            TrimTo(other.GetLength());
        }
    }

    internal static BitVector Not(BitVector source)
    {
        var result = new BitVector(source);
        result.NotInPlace();
        return result;
    }

    internal void NotInPlace()
    {
        for (int i = 0; i < words.Length; i++)
        {
            words[i] = ~words[i];
        }

        // Inverting also sets the padding bits past length, so they are cleared again; otherwise
        // Equals and GetHashCode would see them.
        TrimTo(length);
    }

    [System.Runtime.CompilerServices.IndexerName("Bit")]
    internal bool this[int index]
    {
        get
        {
            // Bounds are checked against length, not against the stored capacity.
            if (index < 0 || index >= length)
            {
                throw new IndexOutOfRangeException(string.Format(StringTable5.Lookup(-844441750), StringTable5.Lookup(-844751518)));
            }

            int wordIndex = index / 64;
            int bitIndex = index % 64;
            return (words[wordIndex] & (1ul << bitIndex)) != 0;
        }

        set
        {
            if (index < 0 || index >= length)
            {
                throw new IndexOutOfRangeException(string.Format(StringTable5.Lookup(-844441750), StringTable5.Lookup(-844751518)));
            }

            int wordIndex = index / 64;
            int bitIndex = index % 64;

            if (value)
            {
                words[wordIndex] |= 1ul << bitIndex;
            }
            else
            {
                words[wordIndex] &= ~(1ul << bitIndex);
            }
        }
    }

    /// <summary>
    /// Places the bits of other directly after the current last bit, growing length by the length
    /// of other. The path depends on the bit offset where the append starts: an aligned start
    /// copies whole words, a byte-aligned start copies bytes, a tail that fits in the current word
    /// is ORed in, and anything else is shifted word by word. The OR and shift paths rely on zero
    /// padding in both vectors.
    /// </summary>
    internal void AppendInPlace(BitVector other)
    {
        if (other.GetLength() == 0)
        {
            return;
        }

        // An empty receiver takes a copy of the words and length of other.
        if (GetLength() == 0)
        {
            words = new ulong[other.words.Length];
            Array.Copy(other.words, words, words.Length);
            length = other.GetLength();
            return;
        }

        int total = GetLength() + other.GetLength();
        ulong[] buffer = new ulong[BitCapacity.exuy(total)];
        // The new buffer is zero apart from the old words, so every bit from the old length upward
        // can be written or ORed into.
        words.CopyTo(buffer, 0);
        int currentLength = GetLength();
        int wordIndex = currentLength / 64;
        int bitOffset = currentLength % 64;

        if (bitOffset == 0)
        {
            CopyWords(other, buffer, wordIndex, total);
            words = buffer;
            length = total;
            return;
        }

        // On a byte boundary, the bytes of other are block-copied starting at byte wordIndex * 8 +
        // bitOffset / 8, so only bytes from the old length upward are overwritten.
        if (bitOffset % 8 == 0)
        {
            CopyBytes(other, bitOffset, buffer, wordIndex, total);
            words = buffer;
            length = total;
            return;
        }

        int remaining = other.GetLength();

        // If other fits in the bits left in the current word, a single shifted OR completes the
        // append.
        if (remaining <= 64 - bitOffset)
        {
            OrFirstWord(other, bitOffset, buffer, wordIndex);
            words = buffer;
            length = total;
            return;
        }

        // Example: an old length of 3 and another length of 70 give bitOffset 3. This line places
        // bits 0 to 60 of other and remaining drops to 9. The loop is skipped, and the tail step
        // puts bits 61 to 63 of other.words[0] into buffer[1], plus other.words[1] shifted left by
        // 3 when BitCapacity.exuy(70) counts a second source word.
        buffer[wordIndex] |= other.words[0] << bitOffset;
        remaining -= 64 - bitOffset;
        wordIndex++;
        int otherWordCount = BitCapacity.exuy(other.GetLength());
        int sourceIndex = 1;

        for (; sourceIndex < otherWordCount && remaining >= 64; remaining -= 64)
        {
            // Each target word joins the top bitOffset bits of the previous source word with the
            // low 64 - bitOffset bits of the next one.
            buffer[wordIndex] = (other.words[sourceIndex - 1] >> (64 - bitOffset)) | (other.words[sourceIndex] << bitOffset);
            sourceIndex++;
            wordIndex++;
        }

        if (remaining > 0)
        {
            // The last partial word takes the remaining high bits of the previous source word, and
            // also the low bits of the next source word when one remains.
            buffer[wordIndex] = other.words[sourceIndex - 1] >> (64 - bitOffset);

            if (sourceIndex < otherWordCount)
            {
                buffer[wordIndex] |= other.words[sourceIndex] << bitOffset;
            }
        }

        words = buffer;
        length = total;
    }

    private static void OrFirstWord(BitVector other, int bitOffset, ulong[] buffer, int wordIndex)
    {
        ulong shifted = other.words[0] << bitOffset;
        buffer[wordIndex] |= shifted;
    }

    private void CopyBytes(BitVector other, int bitOffset, ulong[] buffer, int wordIndex, int total)
    {
        int byteOffset = bitOffset / 8;
        // Copies as many bytes as BitCapacity.exux gives for the length of other, so the copy
        // stops at a byte boundary after the last appended bit.
        Buffer.BlockCopy(other.words, 0, buffer, wordIndex * 8 + byteOffset, BitCapacity.exux(other.GetLength()));
    }

    private void CopyWords(BitVector other, ulong[] buffer, int wordIndex, int total)
    {
        Array.Copy(other.words, 0, buffer, wordIndex, other.words.Length);
    }

    internal static BitVector Append(BitVector left, BitVector right)
    {
        var result = new BitVector(left);
        result.AppendInPlace(right);
        return result;
    }

    /// <summary>
    /// Returns a new vector of count bits copied from start. start must lie inside the vector even
    /// when count is 0, so a slice at start == length throws, and start + count must not pass
    /// length.
    /// </summary>
    internal BitVector Slice(int start, int count)
    {
        if (start < 0 || start >= GetLength() || count < 0)
        {
            throw new ArgumentOutOfRangeException(string.Format(StringTable5.Lookup(-844441750), StringTable5.Lookup(-844769391)));
        }

        if (start + count > GetLength())
        {
            throw new ArgumentOutOfRangeException(string.Format(StringTable5.Lookup(-844441750), StringTable5.Lookup(-844769391)));
        }

        int remaining;
        ulong[] result;
        int bitOffset, targetIndex, startWord, sourceIndex;
        int wordCount = BitCapacity.exuy(count);
        result = new ulong[wordCount];
        startWord = start / 64;
        bitOffset = start % 64;
        remaining = count;

        // Word-aligned and byte-aligned starts copy whole words or bytes, which can bring in bits
        // beyond count; the TrimTo at the end clears them.
        if (bitOffset == 0)
        {
            Array.Copy(words, startWord, result, 0, wordCount);
        }
        else if (bitOffset % 8 == 0)
        {
            int byteOffset = bitOffset / 8;
            int byteCount = BitCapacity.exux(remaining);
            Buffer.BlockCopy(words, startWord * 8 + byteOffset, result, 0, byteCount);
        }
        else
        {
            // Example: start 3 and count 70 give bitOffset 3. result[0] first takes source bits 3
            // to 63 (61 bits, leaving 9). The first loop pass adds 3 bits to its top, leaving 6,
            // and starts result[1] with 61 bits. TrimTo(70) later keeps only 6 of those.
            targetIndex = 0;
            ulong first = words[startWord] >> bitOffset;

            if (remaining <= 64 - bitOffset)
            {
                result[targetIndex] = first & ((1ul << remaining) - 1);
                remaining = 0;
            }
            else
            {
                result[targetIndex] = first;
                remaining -= 64 - bitOffset;

                for (sourceIndex = startWord + 1; sourceIndex < words.Length && remaining > 0; sourceIndex++)
                {
                    ulong word = words[sourceIndex];

                    // The low bits of each source word fill the top of the current target word,
                    // and its high bits start the next one.
                    result[targetIndex] |= word << (64 - bitOffset);
                    remaining -= bitOffset;

                    if (remaining > 0)
                    {
                        result[++targetIndex] = word >> bitOffset;
                        remaining -= 64 - bitOffset;
                    }
                }
            }
        }

        // The array made by the constructor is replaced by result, and trimming to count keeps the
        // padding of the slice at zero.
        var slice = new BitVector(count);
        slice.words = result;
        slice.length = count;
        slice.TrimTo(count);
        return slice;
    }

    /// <summary>
    /// Slices to the end; start must still be below length.
    /// </summary>
    internal BitVector SliceFrom(int start)
    {
        return Slice(start, GetLength() - start);
    }

    internal string ToHexString()
    {
        if (words.Length == 0)
        {
            return string.Empty;
        }

        // The text comes from HashSeedSource.cdxw over ToBytes, so it covers whole bytes,
        // including any zero padding bits of the last byte.
        return HashSeedSource.cdxw(ToBytes());
    }

    public override string ToString()
    {
        if (words.Length == 0)
        {
            return string.Empty;
        }

        // Bit 0 becomes the last character, the reverse of FromBinaryString, so words[0] = 6 with
        // length 3 prints "110"; the builder starts as a string of '0' characters and only length
        // positions are visited.
        var text = new StringBuilder(new string('0', length));
        int position;
        int wordIndex;

        for (position = 0, wordIndex = 0; wordIndex < words.Length && position < length; wordIndex++)
        {
            ulong word = words[wordIndex];
            int bit;

            for (bit = 0; bit < 64 && position < length; bit++, position++)
            {
                text[length - position - 1] = (word & 1ul) != 0ul ? '1' : '0';
                word >>= 1;
            }
        }

        return text.ToString();
    }

    public override bool Equals(object other)
    {
        if (!(other is BitVector))
        {
            return false;
        }

        return Equals((BitVector)other);
    }

    public bool Equals(BitVector other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Length is not compared, so two vectors with the same word count and the same stored bits
        // are equal even when their lengths differ, which makes the zero padding matter here.
        if (other.words.Length != words.Length)
        {
            return false;
        }

        for (int i = 0; i < words.Length; i++)
        {
            if (other.words[i] != words[i])
            {
                return false;
            }
        }

        return true;
    }

    public override int GetHashCode()
    {
        // The hash comes from the raw words, as Equals compares. Keep it consistent with Equals
        // if either one changes.
        unchecked
        {
            // Starts from the word count and folds in each word with a factor of 31, wrapping on
            // overflow inside unchecked.
            int hash = words.Length;

            for (int i = 0; i < words.Length; i++)
            {
                hash = hash * 31 + words[i].GetHashCode();
            }

            return hash;
        }
    }
}
