/*
 * Reads a record of signed per-glyph deltas packed into 16-bit words and answers lookups by glyph
 * index. Read checks the index range and packing format, then unpacks the values into a list in
 * order. GetValue returns zero for glyphs outside the range, and also when decoding stopped before
 * reaching the short format.
 */
using System.Collections.Generic;
internal sealed partial class BitPackedRange : BinaryRecordBase {
    private int firstIndex;
    private int lastIndex;
    private int deltaFormat;
    private DecodeState state;
    private List<sbyte> values = new List<sbyte>();
    internal BitPackedRange(long offset) : base(offset) {
    }
    public int FirstIndex() {
        return firstIndex;
    }
    public int LastIndex() {
        return lastIndex;
    }
    internal override void Read(BigEndianReader reader) {
        reader.Seek(Checksum);
        firstIndex = reader.ReadUInt16();
        lastIndex = reader.ReadUInt16();
        // In lenient mode an inverted range returns before any values are read, so every GetValue
        // call gives 0.
        if (lastIndex < firstIndex) {
            if (RuntimeConfig.GetInstance().GetMode() == RuntimeConfig.LookupMode.Lenient) {
                return;
            }
            throw ExceptionHelper2.Create(typeof(Table2), ErrorInfo5.CreateFrom(ErrorCodes2.InvalidGlyphRange, new object[]{firstIndex, lastIndex}));
        }
        deltaFormat = reader.ReadUInt16();
        if (deltaFormat < 1 || deltaFormat > 3) {
            // The value 32768 is marked as the long form and reads no deltas, so GetValue returns
            // 0 for it.
            if (deltaFormat == 32768) {
                state = DecodeState.LongFormat;
                return;
            }
            if (RuntimeConfig.GetInstance().GetMode() == RuntimeConfig.LookupMode.Lenient) {
                return;
            }
            throw ExceptionHelper2.Create(typeof(Table2), ErrorInfo5.CreateFrom(ErrorCodes2.InvalidDeltaFormat, new object[]{deltaFormat}));
        }
        // Formats 1, 2 and 3 give 2, 4 and 8 bits per value. For example, format 2 gives 4-bit
        // values, which fit four to a word.
        int bitWidth = (int)System.Math.Pow(2.0, deltaFormat);
        int count = lastIndex - firstIndex + 1;
        int valuesPerWord = 16 / bitWidth;
        int i;
        while (values.Count < count) {
            ushort word = reader.ReadUInt16();
            // A word is unpacked in full only while more values remain than one word holds.
            // Otherwise only the remaining count is taken. For example, 10 values at 4 bits: two
            // full words give 8, and the third word gives the last 2.
            if (count > values.Count + valuesPerWord) {
                for (i = 0; i < valuesPerWord; i++) {
                    int shift = i * bitWidth;
                    values.Add(GlyphShaping.ExtractSignedBits(word, shift, bitWidth));
                }
                continue;
            }
            int remaining = count - values.Count;
            for (int j = 0; j < remaining; j++) {
                int shift = j * bitWidth;
                values.Add(GlyphShaping.ExtractSignedBits(word, shift, bitWidth));
            }
            break;
        }
        state = DecodeState.ShortFormat;
    }
    public sbyte GetValue(int glyphId) {
        if (glyphId < firstIndex || glyphId > lastIndex || state != DecodeState.ShortFormat || values.Count == 0) {
            return 0;
        }
        // The list index is relative to firstIndex. For example, glyph 12 with firstIndex 10 reads
        // the third value.
        return values[glyphId - FirstIndex()];
    }
}
