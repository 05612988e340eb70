/*
 * Builds a 256-entry byte table that rewrites every packed sample inside a byte, then uses it to
 * convert rows of packed pixel data one whole byte at a time. BuildTable must run before Decode,
 * because Decode only reads brfr. The indexed branch maps each sample through the array from exzv.
 * The other branch maps each sample through codes and a LookupTable, and replaces indices too
 * large for the sample width with exzn.
 */
using System;

internal sealed class ByteLookupBuilder : PixelConverterBase
{
    protected override void BuildTable()
    {
        if (exzj == null)
            throw new ArgumentNullException(StringTable.xlq(-320465370));
        if (exzk == null)
            throw new ArgumentNullException(StringTable.xlq(-320465358));
        brfr = new byte[256];
        // exzg is the number of bits per sample, so with exzg = 2 this gives 4 levels, mask 3 and
        // 4 samples per byte.
        int levels = (int)Math.Pow(2d, (double)exzg);
        int mask = levels - 1;
        int maxIndex = mask;
        int samplesPerByte = 8 / exzg;
        if (exzl == dnp.Indexed)
        {
            byte[] lookup = exzv(exzm, exzf, exzf, levels, levels);
            for (int value = 0; value < 256; value++)
            {
                // The shift starts at the high bits, so value 0xB4 (10110100) with exzg = 2 yields
                // the samples 2, 3, 1 and 0 in that order.
                int shift = 8 - exzg;
                byte result = 0;
                for (int sampleIndex = 0; sampleIndex < samplesPerByte; sampleIndex++)
                {
                    int sample = value >> shift & mask;
                    int mapped = lookup[sample];
                    result |= (byte)(mapped << shift);
                    shift -= exzg;
                }
                brfr[value] = result;
            }
            return;
        }
        int[] codes = PixelConverterBase.exzu(exzj, exzg).__nd20a50089f3288526585264d();
        LookupTable table = new LookupTable(exzk);
        for (int value = 0; value < 256; value++)
        {
            int shift = 8 - exzg;
            byte result = 0;
            for (int sampleIndex = 0; sampleIndex < samplesPerByte; sampleIndex++)
            {
                int sample = value >> shift & mask;
                int code = codes[sample];
                int index = table.__n445df983557a90e57a1d9faa(code);
                // An index above the mask would spill into the neighbouring sample's bits, so exzn
                // is used in its place.
                if (index > maxIndex)
                {
                    index = exzn;
                }
                result |= (byte)(index << shift);
                shift -= exzg;
            }
            brfr[value] = result;
        }
    }

    protected override void Decode(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        // This counts the bytes that the row's bits touch. For bitOffset 3, width 5 and exzg 2,
        // lastByte is (3 + 10 - 1) / 8 = 1 and firstByte is 0, so 2 bytes are copied through the
        // table.
        int lastByte = (bitOffset + width * exzg - 1) / 8;
        int firstByte = bitOffset / 8;
        int byteCount = lastByte - firstByte + 1;
        for (int row = 0; row < height; row++)
        {
            // Source rows advance by exzd and target rows by targetStride, so the two buffers can
            // have different padding.
            int sourceIndex = sourceOffset + exzd * row;
            int targetIndex = row * targetStride + targetOffset;
            for (int column = 0; column < byteCount; column++)
            {
                target[targetIndex + column] = brfr[(int)source[sourceIndex + column]];
            }
        }
    }
}
