/*
 * Creates layout objects, sections and references from output, font builder and archive inputs;
 * the two CreateSection overloads return different types.
 */
using DraneZo;

interface IObjectFactory
{
    ILayoutBox CreateObject(MemoryOutput output);

    IBodyProvider CreateSection(FontBuilder builder, StreamOutput output);

    ITextEncodingInfo CreateSection(FontBuilder builder);

    IStreamReader2 CreateReference(ArchiveHeader header, DeflateSource source);
}
