/*
 * Opens content from a stream decoder with a page renderer and yields a transform matrix.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IStreamOpener3
{
    ITransformMatrix Open(IStreamDecoder decoder, IPageRenderer3 renderer);
}
