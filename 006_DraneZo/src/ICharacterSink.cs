/*
 * Sink that receives characters with glyph, index, page and options, and exposes a buffer.
 */
using DraneZo;

internal interface ICharacterSink
{
    void WriteCharacter(xfz glyph, char character, int index, Page page, val options);

    IDocumentConversionContext GetBuffer();
}
