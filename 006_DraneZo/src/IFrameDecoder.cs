/*
 * Declares a decoder that reads the frame at an index from a stream.
 */
using System.IO;

internal interface IFrameDecoder
{
    bool ReadFrame(int index, Stream stream);
}
