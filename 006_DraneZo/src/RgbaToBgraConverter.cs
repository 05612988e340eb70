/*
 * Copies pixel data row by row, reading three source bytes per pixel and writing four destination
 * bytes: the three in reverse order, followed by 255. Each source row starts at sourceOffset plus
 * the inherited SourceStride times the row index, and each destination row starts at
 * destinationOffset plus destinationStride times the row index.
 */
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;

#nullable enable

internal sealed class RgbaToBgraConverter : PixelConverterBase {
    public RgbaToBgraConverter() : base() { }
    
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;
            int position = rowStart;
            for (int column = 0; column < width; column++)
            {
                byte first = source[position++];
                byte second = source[position++];
                byte third = source[position++];
                // For source bytes 10, 20, 30 the destination gets 30, 20, 10, 255.
                destination[target++] = third;
                destination[target++] = second;
                destination[target++] = first;
                destination[target++] = 255;
            }
        }
    }
}
