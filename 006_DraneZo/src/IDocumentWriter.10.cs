/*
 * Writer that saves to a Stream, takes settings, a culture and a label, and writes text and image
 * chunks. The chunks are written between BeginLayout and EndLayout calls that take a GlyphLayout.
 */
using System.Globalization;
using System.IO;

#pragma warning disable 1591

internal interface IDocumentWriter
{
    string GetName();

    void Save(Stream stream);

    void Flush();

    WriterContext GetParent();

    void Configure(WriterSettings settings);

    bool IsOpen();

    void SetCulture(CultureInfo culture);

    void SetLabel(IHasLabel label);

    /// <summary>
    /// Begin and End both take the GlyphLayout, so an implementation can match each End call to its
    /// Begin call.
    /// </summary>
    void BeginLayout(GlyphLayout layout);

    void Write(TextChunk chunk);

    void Write(ImageChunk chunk);

    void EndLayout(GlyphLayout layout);
}
