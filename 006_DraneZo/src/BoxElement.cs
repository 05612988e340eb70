/*
 * Holds a rectangle, a resource canvas and a ReportRecord content stream that it owns, and
 * serializes itself as one dictionary entry followed by that content record. Write gives the
 * writer this object's range, registers the entry, writes fixed named values, the rectangle and
 * index references to the content and resources, then closes the dictionary and trailer. The
 * ISerializerHook path ignores both annotation dictionaries and calls the same Write.
 */
using System.Collections.Generic;

#nullable disable

internal sealed class BoxElement : IndexedItem6, ISerializerHook
{
    readonly ReportRecord content;
    readonly CanvasElement resources;

    readonly System.Drawing.RectangleF rectangle = System.Drawing.RectangleF.Empty;

    internal BoxElement(GenerationContext context, System.Drawing.RectangleF rect, CanvasElement resources) :
        base(context)
    {
        this.rectangle = rect;
        // Each box creates a fresh record with the same context, and callers draw into it through
        // GetPainter before Write runs.
        this.content = new ReportRecord(context);
        this.resources = resources;
    }

    internal ReportRecord GetPainter()
    {
        return content;
    }

    void ISerializerHook.Write(ContentWriter3 writer, IDictionary<string, TextAnnotation2> primary,
        IDictionary<string, TextAnnotation2> secondary)
    {
        Write(writer);
    }

    public override void Write(ContentWriter3 writer)
    {
        writer.SetEncryptor(GetSourceRange());
        writer.AddEntry(this);
        writer.WriteDictionaryStart();
        writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580292473));
        writer.WriteNamedString(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580292364));
        writer.WriteNamedString(StringDecoder2.GetString(1580292354), StringDecoder2.GetString(1580249058));
        writer.WriteNamedString(StringDecoder2.GetString(1580293765), StringDecoder2.GetString(1580250820));
        writer.WriteNamedInt(StringDecoder2.GetString(1580292372), 132);
        writer.WriteNamedRectangle(StringDecoder2.GetString(1580292399), rectangle);
        // The content and resources are referenced by their formatted index rather than written
        // inline inside this dictionary.
        writer.WriteNamedString(StringDecoder2.GetString(1580291034), this.content.FormatIndex());
        writer.WriteNamedString(StringDecoder2.GetString(1580291016), resources.FormatIndex());
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580292460), StringDecoder2.GetString(1580250841));
        writer.WriteDictionaryEnd();
        writer.WriteTrailer();
        // The content record is written only after this entry's trailer, so it follows the entry
        // rather than being nested in it.
        this.content.Write(writer);
    }
}
