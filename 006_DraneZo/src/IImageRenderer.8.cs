/*
 * Typed descriptor that encodes an Image with an IPropertyStore. TryEncode reports success as a
 * bool; Encode writes into a given Rectangle.
 */
using System.Drawing;
using System.Security.Cryptography;

internal interface IImageRenderer : ITypedDescriptor
{
    bool TryEncode(IPropertyStore properties, Image image);

    void Encode(IPropertyStore properties, Image image, Rectangle bounds);
}
