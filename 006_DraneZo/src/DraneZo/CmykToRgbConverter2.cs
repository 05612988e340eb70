/*
 * Converts CMYK pixels into 3-byte RGB or BGR pixels. The input is either one packed buffer or
 * four separate planes, one per channel. Both overloads invert each channel byte into a 0..1
 * fraction and pass the four fractions to ApplyFilterCached, which fills three RGB fractions.
 * Those fractions are then scaled back to bytes and written in the channel order the target colour
 * space asks for.
 */
using System;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed class CmykToRgbConverter2 : CachedResampler
    {
        protected override void ResampleBytes(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
        {
            // Both scratch arrays are allocated once per call and reused for every pixel of that
            // call.
            Double[] cmyk = new Double[4];
            Double[] rgb = new Double[3];
            int sourceIndex;
            int destinationIndex;
            // Source pixels are sourceStep bytes apart but only the first four bytes are read.
            // Destination pixels are destinationStep bytes apart but only three bytes are written,
            // so any extra destination bytes keep their old content.
            int sourceStep = EnvironmentInfo.GetBytesPerPixel(), destinationStep = ColorSpace.GetBytesPerPixel();
            int sourceRow = sourceOffset;
            int destinationRow = destinationOffset;
            Boolean bgr = ColorSpace.GetChannelOrder() == ChannelOrder.Bgr;
            for (int row = 0; row < height; row++)
            {
                sourceIndex = sourceRow;
                destinationIndex = destinationRow;
                for (int column = 0; column < width; column++)
                {
                    // Each byte is inverted and scaled: 0 becomes 1.0, 255 becomes 0.0, and 51
                    // becomes 204/255 = 0.8.
                    cmyk[0] = (255 - source[sourceIndex]) / 255D;
                    cmyk[1] = (255 - source[sourceIndex + 1]) / 255D;
                    cmyk[2] = (255 - source[sourceIndex + 2]) / 255D;
                    cmyk[3] = (255 - source[sourceIndex + 3]) / 255D;
                    ApplyFilterCached(cmyk, rgb);
                    if (bgr)
                    {
                        // The cast truncates, so an RGB fraction of 0.5 gives 127, not 128; in BGR
                        // order blue is written first.
                        destination[destinationIndex] = (Byte)(rgb[2] * 255D);
                        destination[destinationIndex + 1] = (Byte)(rgb[1] * 255D);
                        destination[destinationIndex + 2] = (Byte)(rgb[0] * 255D);
                    }

                    else
                    {
                        destination[destinationIndex] = (Byte)(rgb[0] * 255D);
                        destination[destinationIndex + 1] = (Byte)(rgb[1] * 255D);
                        destination[destinationIndex + 2] = (Byte)(rgb[2] * 255D);
                    }

                    sourceIndex += sourceStep;
                    destinationIndex += destinationStep;
                }

                // Source rows advance by the inherited RowStride, not by width times sourceStep,
                // so row padding is stepped over.
                sourceRow += RowStride;
                destinationRow += destinationStride;
            }
        }

        protected override void ResampleBytes(PixelRegion region, byte[][] planes, int planeOffset, int x, int y, int rowCount, byte[] destination, int destinationOffset, int destinationStride, int planeStride)
        {
            Double[] cmyk = new Double[4];
            Double[] rgb = new Double[3];
            int destinationIndex;
            int column, index;
            int planeRow = planeOffset;
            int destinationRow = destinationOffset;
            int row;
            Boolean bgr = ColorSpace.GetChannelOrder() == ChannelOrder.Bgr;
            for (row = 0; row < rowCount; row++)
            {
                destinationIndex = destinationRow;
                // Columns run from the region's left edge up to but not including its right edge,
                // and they are used as absolute offsets into each plane row.
                for (column = region.GetLeft(); column < region.GetRight(); column++)
                {
                    // The same index is read from all four planes, so the planes must share one
                    // layout and one stride.
                    index = planeRow + column;
                    cmyk[0] = (255 - planes[0][index]) / 255D;
                    cmyk[1] = (255 - planes[1][index]) / 255D;
                    cmyk[2] = (255 - planes[2][index]) / 255D;
                    cmyk[3] = (255 - planes[3][index]) / 255D;
                    ApplyFilterCached(cmyk, rgb);
                    if (bgr)
                    {
                        // Unlike the packed overload, planar output is written densely at three
                        // bytes per pixel, with no per-pixel step.
                        destination[destinationIndex++] = (Byte)(rgb[2] * 255D);
                        destination[destinationIndex++] = (Byte)(rgb[1] * 255D);
                        destination[destinationIndex++] = (Byte)(rgb[0] * 255D);
                    }

                    else
                    {
                        destination[destinationIndex++] = (Byte)(rgb[0] * 255D);
                        destination[destinationIndex++] = (Byte)(rgb[1] * 255D);
                        destination[destinationIndex++] = (Byte)(rgb[2] * 255D);
                    }
                }

                // planeStride moves every plane to its next row at once, and destinationStride
                // does the same for the output.
                planeRow += planeStride;
                destinationRow += destinationStride;
            }
        }
    }
}
