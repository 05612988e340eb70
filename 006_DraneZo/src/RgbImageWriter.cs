/*
 * Writes three bytes per pixel, reversing the color array so color[2] comes first, and counts each
 * pixel that is not pure white in offset. WriteRow calls ProcessPixel with alpha 255.
 */
using System.Drawing.Imaging;

internal sealed class RgbImageWriter : MaskedBitmapReader
{
    public void WriteRow(int index, byte[] samples, byte[] color, byte[] row)
    {
        ProcessPixel(index, samples, color, row, 255);
    }

    protected override void WritePixel(int index, byte alpha, byte[] color, byte[] row)
    {
        int position = index * 3;
        byte red = color[2];
        byte green = color[1];
        byte blue = color[0];
        if (red != 255 || (green != 255 || blue != 255))
        {
            offset++;
        }

        row[position] = red;
        row[position + 1] = green;
        row[position + 2] = blue;
    }
}
