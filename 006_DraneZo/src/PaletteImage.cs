/*
 * Parses a color-table image record from a binary reader. The width comes from a metrics table,
 * then height, depth and transparent index come from successive head-table values. After that,
 * height × depth colors are read, each through a new ChannelColorReader over the reader's buffer
 * and context. A transparent index of zero is replaced by a context index chosen by the bit mode,
 * before any colors are read.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class PaletteImage : NameBase3
{
    private int width;

    private int height;

    private int depth;

    private int transparentIndex;

    private Color[] palette;

    public int GetWidth()
    {
        return width;
    }

    public void SetWidth(int value)
    {
        width = value;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int value)
    {
        height = value;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int value)
    {
        depth = value;
    }

    public int GetTransparentIndex()
    {
        return transparentIndex;
    }

    public void SetTransparentIndex(int value)
    {
        transparentIndex = value;
    }

    public Color[] GetPalette()
    {
        return palette;
    }

    public void SetPalette(Color[] value)
    {
        palette = value;
    }

    public static PaletteImage ReadImage(BinaryDataReader2 reader)
    {
        PaletteImage image = new PaletteImage();
        image.SetWidth(reader.ReadMetricsTable().ReadValue());
        image.SetHeight(reader.ReadHeadTable().NextValue());
        image.SetDepth(reader.ReadHeadTable().NextValue());
        image.SetTransparentIndex(reader.ReadHeadTable().NextValue());
        // Zero counts as "not given": bit mode 0 takes the default index, and any other mode takes
        // the alternate one.
        if (image.GetTransparentIndex() == 0)
        {
            if ((int)reader.GetContext().GetBitMode() == 0)
            {
                image.SetTransparentIndex(reader.GetContext().GetDefaultIndex());
            }
            else
            {
                image.SetTransparentIndex(reader.GetContext().GetAlternateIndex());
            }
        }
        // Width is not checked and takes no part in the color count; only height and depth must be
        // non-negative.
        if (image.GetHeight() < 0 || image.GetDepth() < 0)
        {
            throw new InvalidDataException();
        }
        // Multiplying as long keeps the product from overflowing. For example, 50000 × 50000 =
        // 2,500,000,000 exceeds int.MaxValue and throws instead of wrapping negative.
        long count = (long)image.GetHeight() * image.GetDepth();
        if (count > int.MaxValue)
        {
            throw new InvalidDataException();
        }
        List<Color> colors = new List<Color>();
        for (long i = 0; i < count; i++)
        {
            // Each color gets a fresh ChannelColorReader with the same buffer and context, plus
            // the already resolved transparent index.
            ChannelColorReader colorReader = new ChannelColorReader(reader.GetBuffer(), reader.GetContext(), image.GetTransparentIndex());
            colors.Add(colorReader.GetColor());
        }
        image.SetPalette(colors.ToArray());
        return image;
    }
}
