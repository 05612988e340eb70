/*
 * Writes the image at a given index to a stream and returns a bool.
 */
using System.IO;

internal interface IImageWriter
{
    bool WriteImage(int index, Stream stream);
}
