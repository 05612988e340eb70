/*
 * Remaps packed low-bit-depth samples through a 256-entry byte table, so each source byte is
 * translated in one lookup. BuildLookupTable must run before ConvertPixels, which reads
 * lookupTable. The table is filled either from the esqy threshold map or from palette indices read
 * through BitReader2.
 */
using System;

internal sealed class PaletteLookupConverter : PixelConverterBase
{
    // Fields
    private byte[] lookupTable;

    // Methods
    public PaletteLookupConverter()
    {
    }

    protected override void BuildLookupTable()
    {
        if (this.esqm == null)
            throw new ArgumentNullException(StringTable.zlf(-881597388));
        if (this.esqn == null)
            throw new ArgumentNullException(StringTable.zlf(-881597416));
        this.lookupTable = new byte[256];
        // esqj is the sample bit width. With esqj 2 there are 4 levels, 4 samples per byte and a
        // mask of 3.
        int levels = (int)Math.Pow(2, (double)this.esqj);
        byte[] levelMap = null;
        int samplesPerByte = 8 / this.esqj;
        int mask = levels - 1;
        int maxIndex = mask;
        if (this.esqo == DitherMode.Threshold)
        {
            levelMap = PixelConverterBase.esqy(this.esqp, this.esqi, this.esqi, levels, levels);
            for (int value = 0; value < 256; value++)
            {
                int shift = 8 - this.esqj;
                byte packed = 0;
                for (int sample = 0; sample < samplesPerByte; sample++)
                {
                    // Samples are taken from the most significant end. Example with esqj 2 and
                    // value 0b11100100: shifts 6, 4, 2 and 0 pick 3, 2, 1 and 0, and each mapped
                    // level is put back at the same shift.
                    int index = value >> shift & mask;
                    int mapped = levelMap[index];
                    packed |= (byte)(mapped << shift);
                    shift = shift - this.esqj;
                }
                this.lookupTable[value] = packed;
            }
            return;
        }
        int[] indices = PixelConverterBase.esqx(this.esqm, this.esqj).eflj();
        BitReader2 reader = new BitReader2(this.esqn);
        for (int value = 0; value < 256; value++)
        {
            int shift = 8 - this.esqj;
            byte packed = 0;
            for (int sample = 0; sample < samplesPerByte; sample++)
            {
                int index = value >> shift & mask;
                int paletteIndex = indices[index];
                int mapped = reader.efll(paletteIndex);
                // A value from the reader above the largest level index is replaced by esqq before
                // it is packed.
                if (mapped > maxIndex)
                    mapped = this.esqq;
                packed |= (byte)(mapped << shift);
                shift = shift - this.esqj;
            }
            this.lookupTable[value] = packed;
        }
    }

    protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        // Only the whole bytes covering the row's samples are translated. Example: bitOffset 3,
        // width 5 and esqj 2 give lastByte (3+10-1)/8 = 1 and firstByte 0, so 2 bytes per row.
        int lastByte = (bitOffset + width * this.esqj - 1) / 8;
        int row;

        int column;
        int firstByte = bitOffset / 8;
        int byteCount = lastByte - firstByte + 1;
        for (row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + this.esqg * row;
            int targetIndex = row * targetStride + targetOffset;
            for (column = 0; column < byteCount; column++)
            {
                byte mapped = this.lookupTable[(int)source[sourceIndex + column]];
                target[targetIndex + column] = mapped;
            }
        }
    }
}
