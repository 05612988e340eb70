/*
 * Remaps packed palette indices through a 256-entry byte table. BuildLookupTable fills aylj for
 * every possible source byte, and UnpackIndexedBits then replaces each source byte with its table
 * entry, row by row, so BuildLookupTable must run first. Each byte holds 8 / aylw indices of aylw
 * bits, highest bits first.
 */
using System;

/// <exclude/>
internal sealed class IndexedBitUnpacker : PixelConverter2
{
    /// <exclude/>
    protected override void BuildLookupTable()
    {
        // Both aylz and ayma must be set, even when the CustomTransparent branch, which uses
        // neither, is taken.
        if (aylz == null)
        {
            throw new ArgumentNullException(StringTable.ypf(1422854146));
        }
        if (ayma == null)
        {
            throw new ArgumentNullException(StringTable.ypf(1422854166));
        }
        aylj = new byte[0x100];
        int colorCount = (int)Math.Pow(2.0, this.aylw);
        byte packed;
        byte[] buffer = null;
        int pixelsPerByte = 8 / this.aylw;
        int mask = colorCount - 1;
        int maxIndex = mask;
        if (this.aymb == rme.CustomTransparent)
        {
            buffer = ayml(aymc, ColorProfileState, ColorProfileState, colorCount, colorCount);
            for (int value = 0; value < 0x100; value++)
            {
                // With aylw 2 the mask is 3 and shifts go 6, 4, 2, 0, so byte 0xE4 yields indices
                // 3, 2, 1, 0, each replaced by its buffer entry at the same bit position.
                int shift = 8 - this.aylw;
                packed = 0;
                for (int n = 0; n < pixelsPerByte; n++)
                {
                    int index = (value >> shift) & mask;
                    int mapped = buffer[index];
                    packed = (byte)(packed | ((byte)(mapped << shift)));
                    shift -= this.aylw;
                }
                this.aylj[value] = packed;
            }
            return;
        }

        int[] colors = PixelConverter2.aymk(aylz, aylw).dcku();
        PaletteMap map = new PaletteMap(ayma);
        for (int value = 0; value < 0x100; value++)
        {
            int shift = 8 - this.aylw;
            packed = 0;
            for (int m = 0; m < pixelsPerByte; m++)
            {
                int colorIndex = (value >> shift) & mask;
                int color = colors[colorIndex];
                int mapped = map.dckw(color);
                // A palette result above the largest index that fits in aylw bits is replaced by
                // aymd.
                if (mapped > maxIndex)
                {
                    mapped = this.aymd;
                }
                packed = (byte)(packed | ((byte)(mapped << shift)));
                shift -= this.aylw;
            }
            aylj[value] = packed;
        }
    }

    /// <exclude/>
    protected override void UnpackIndexedBits(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        // byteCount spans bitOffset through the last pixel's last bit: bitOffset 3, width 5 and
        // aylw 2 give lastBit 12 and 2 bytes per row.
        int lastBit = (bitOffset + (width * aylw)) - 1;
        int firstByte = bitOffset / 8;
        int byteCount = (lastBit / 8) - firstByte + 1;
        for (int row = 0; row < height; row++)
        {
            int index = sourceOffset + (aylt * row);
            int target = (row * destinationStride) + destinationOffset;
            for (int i = 0; i < byteCount; i++)
            {
                byte value = this.aylj[source[index + i]];
                destination[target + i] = value;
            }
        }
    }
}
