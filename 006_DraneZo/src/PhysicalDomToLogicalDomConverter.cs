/// <summary>
/// Rgb555Encoder packs each four-byte source pixel into two bytes of 5-5-5 colour, low byte first,
/// and skips the fourth source byte. HostNotifier hands conversion to PixelTransform, and when
/// NotifyHost runs it passes itself to the CallbackDispatcher target.
/// </summary>
internal sealed class Rgb555Encoder : PixelConverterBase
{
    public Rgb555Encoder()
    {
    }

    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceSize, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int y = 0; y < height; y++)
        {
            int rowStart = sourceOffset + SourceStride * y;
            int targetIndex = y * targetStride + targetOffset;
            for (int x = 0; x < width; x++)
            {
                int sourceIndex = x * 4 + rowStart;
                byte red = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte blue = source[sourceIndex];
                // 8.2258… equals 255/31, so 0..255 maps onto 0..31 with rounding: 255 gives 31 and
                // 128 gives 16. Bytes 255, 128, 0 pack to 31<<10 | 16<<5 = 0x7E00, and bit 15
                // stays 0.
                int packed = 31 & (int)(blue / 8.225806451612904 + 0.5)
                    | (31 & (int)(green / 8.225806451612904 + 0.5)) << 5
                    | (31 & (int)(red / 8.225806451612904 + 0.5)) << 10;
                target[targetIndex++] = (byte)(packed & 255);
                target[targetIndex++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}

internal sealed class HostNotifier : PixelConverterBase
{
    public HostNotifier()
    {
    }

    protected override void NotifyHost()
    {
        object[] args = new object[1];
        args[0] = this;
        // The argument array holds only this converter instance.
        CallbackDispatcher.GetInstance().Invoke(CallbackDispatcher.GetTarget(), "", args);
    }

    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceSize, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        PixelTransform.ConvertPixels(ColorSpaceInfo, source, sourceOffset, sourceSize, width, height, TargetFormat, target, targetOffset);
    }
}
