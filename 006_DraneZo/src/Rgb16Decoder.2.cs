/// <summary>
/// Expands 16-bit little-endian packed pixels in 555 or 565 layout into 24-bit R, G, B byte
/// triples, row by row. Source and destination each use their own offset and stride, so rows may
/// carry padding.
/// </summary>
internal sealed class Rgb16Decoder : TextureDecoder
{
    protected override void DecodeRgb555(byte[] src, int src_offset, int src_stride, int width, int height, byte[] dst, int dst_offset, int dst_stride)
    {
        {
            int dst_offset2;
            for (int i = 0; i < height; i++)
            {
                var src_line = src_offset + src_stride * i;
                // Each destination row start comes from the stride rather than from where the last
                // row ended, so padding past width*3 bytes stays untouched.
                dst_offset2 = i * dst_stride + dst_offset;
                for (int j = 0, k = 0; j < width; j++, k += 2)
                {
                    // The low byte comes first; in 555 the top bit is ignored.
                    var v = src[src_line + k] | (src[src_line + k + 1] << 8);
                    // The factor is 255/31, and adding 0.5 lets the truncating cast round, so 31
                    // gives 255 and 16 gives 132.
                    var r = (byte)((((v >> 10) & 0x1f)) * 8.225806451612904 + 0.5);
                    var g = (byte)((((v >> 5) & 0x1f)) * 8.225806451612904 + 0.5);
                    var b = (byte)((((v >> 0) & 0x1f)) * 8.225806451612904 + 0.5);
                    dst[dst_offset2++] = r;
                    dst[dst_offset2++] = g;
                    dst[dst_offset2++] = b;
                }
            }
        }
    }

    protected override void DecodeRgb565(byte[] src, int src_offset, int src_stride, int width, int height, byte[] dst, int dst_offset, int dst_stride)
    {
        {
            for (int i = 0; i < height; i++)
            {
                var src_line = src_offset + src_stride * i;
                var dst_offset2 = i * dst_stride + dst_offset;
                for (int j = 0, k = 0; j < width; j++, k += 2)
                {
                    var v = src[src_line + k] | (src[src_line + k + 1] << 8);
                    var r = (byte)((((v >> 11) & 0x1f)) * 8.225806451612904 + 0.5);
                    // Green has six bits and is scaled by 255/63, so 63 gives 255 and 32 gives
                    // 130.
                    var g = (byte)((((v >> 5) & 0x3f)) * 4.0476190476190474 + 0.5);
                    var b = (byte)((((v >> 0) & 0x1f)) * 8.225806451612904 + 0.5);
                    dst[dst_offset2++] = r;
                    dst[dst_offset2++] = g;
                    dst[dst_offset2++] = b;
                }
            }
        }
    }
}
