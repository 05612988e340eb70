 
 
/// <summary>
/// Packs each row of four-byte pixels into output bytes of small indices. Each pixel is mapped
/// through csqs, clamped to bffk when above csqr, shifted left by j and ORed into airt. airt is
/// written out when j drops below zero or the row ends, so each row starts on its own byte at h *
/// stride + offset.
/// </summary>
internal sealed class BitPacker : BitPackerBase
{
    protected override void PackBits(byte[] data, int pos, int width, int w32, int height, byte[] destination, int offset, int stride, int rgbBits)
    {
        int i;
        for (int h = 0; h < height; h++)
        {
            int j, k, n, offsetDestination;
            int position = pos + bffa * h;
            offsetDestination = (h * stride) + offset;
            j = rgbBits;
            for (k = 0; k < w32; k++)
            {
                i = (k * csqv) + position;
                byte r = data[i++];
                byte g = data[i++];
                byte b = data[i++];
 
                // Bytes r, g, b, a = 1, 2, 3, 4 give 0x04030201, so the fourth byte is the top
                // byte.
                int pixel = (data[i] << 24) | (b << 16) | (g << 8) | r;
                n = csqs.__nae63f4ad6c04fb849a7ebba2(pixel);
                if (n > csqr)
                {
                    n = bffk;
                }
                byte pack = (byte)(n << j);
                airt |= pack;
                j -= bfew;
                if (j < 0 || k + 1 == w32)
                {
                    j = csqt;
                    destination[offsetDestination++] = airt;
                    airt = 0;
                }
            }
        }
    }
}
