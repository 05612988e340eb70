/*
 * Reads one value per colour component from a stream and turns them into a System.Drawing Color.
 * Each constructor fixes the bit width and reads the channels immediately, and WriteContent
 * rereads them, replacing the channel array. RGB channels are rescaled to 0–255 through the
 * context's decode ranges, CMYK channels go raw to ColorUtil.FromCmyk, and any other colour space
 * yields black.
 */
using System.Drawing;
using System.IO;

internal sealed class ChannelColorReader : StreamContainer
{
    private ColorChannel[] channels;
    private int bitCount;

    public ChannelColorReader(Stream stream, ByteSource2 source) : base(stream, source)
    {
        bitCount = source.GetBitsPerComponent();
        ReadChannels();
    }

    public ChannelColorReader(Stream stream, ByteSource2 source, int bits) : base(stream, source)
    {
        bitCount = bits;
        ReadChannels();
    }

    public override void WriteContent()
    {
        ReadChannels();
    }

    private void ReadChannels()
    {
        // The channel count comes from the context, and each ColorChannel reads from the shared
        // stream in index order, so channel i is the i-th value in the stream.
        channels = new ColorChannel[GetContext().GetComponentCount()];
        for (int i = 0; i < GetContext().GetComponentCount(); i++)
        {
            channels[i] = new ColorChannel(GetStream(), GetContext());
        }
    }

    public override int GetLength()
    {
        // Length is the bit width in whole bytes, rounded down by integer division; for example 12
        // bits gives 1.
        return bitCount / 8;
    }

    public ColorChannel[] GetChannels()
    {
        return channels;
    }

    public Color GetColor()
    {
        if (ColorSpaceKind.Rgb == GetContext().GetColorSpaceKind())
        {
            int red = ScaleChannel(0);
            int green = ScaleChannel(1);
            int blue = ScaleChannel(2);
            return Color.FromArgb(red, green, blue);
        }

        if (ColorSpaceKind.Cmyk == GetContext().GetColorSpaceKind())
        {
            int cyan = GetChannels()[0].GetValue();
            int magenta = GetChannels()[1].GetValue();
            int yellow = GetChannels()[2].GetValue();
            int black = GetChannels()[3].GetValue();
            return ColorUtil.FromCmyk(cyan, magenta, yellow, black);
        }

        return Color.Black;
    }

    private int ScaleChannel(int index)
    {
        // Maps the value from the decode range [min, max] onto 0–255; for example min 0, max 1023
        // and value 512 give 512*255/1023 = 127. A zero range skips scaling, which avoids dividing
        // by zero, and uses the raw value.
        int range = GetContext().GetDecodeMax()[index] - GetContext().GetDecodeMin()[index];
        int value = range != 0 ? (GetChannels()[index].GetValue() - GetContext().GetDecodeMin()[index]) * 255 / range : GetChannels()[index].GetValue();
        // Clamping handles values outside the decode range, keeping the result within what
        // Color.FromArgb accepts.
        if (value > 255)
        {
            value = 255;
        }

        if (value < 0)
        {
            value = 0;
        }

        return value;
    }
}
