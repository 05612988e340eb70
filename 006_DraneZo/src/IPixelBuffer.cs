/*
 * Describes pixel data through its header, color space, bits per component, channels, palette and
 * metadata. Fill, Copy and Convert each move samples from a source array into a target array, with
 * double or ushort sources.
 */
using System;

internal interface IPixelBuffer
{
    wth GetHeader();
    ColorSpaceKind GetColorSpace();
    int GetBitsPerComponent();
    ITextRun GetChannels();
    IChildProvider GetPalette();
    IDocumentObject GetMetadata();
    void Fill(double[] source, double[] target);
    void Fill(ushort[] source, byte[] target);
    void Copy(double[] source, double[] target);
    void Copy(ushort[] source, byte[] target);
    void Convert(double[] source, byte[] target);
    void Convert(ushort[] source, byte[] target);
}
