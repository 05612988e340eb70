/*
 * Image sample contract exposing color space, filter kind, component count, decode array, matte
 * and image mask. Its Convert, Decode and Encode overloads work between double arrays, from
 * doubles to bytes, and from 16-bit ushort data to byte buffers.
 */
using System;

internal interface ISampleSource
{
    pwo GetColorSpace();

    ColorSpaceKind GetFilter();

    int GetComponentCount();

    ITextNode GetDecode();

    IPageContent GetMatte();

    IDocumentNode GetImageMask();

    void Convert(double[] numArray, double[] numArray2);

    void Convert(ushort[] decodedImageData, byte[] destinationBuffer);

    void Decode(double[] numArray, double[] numArray2);

    void Decode(ushort[] decodedImageData, byte[] destinationBuffer);

    void Encode(double[] source, byte[] dest);

    void Encode(ushort[] decodedImageData, byte[] destinationBuffer);
}
