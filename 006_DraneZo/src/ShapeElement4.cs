/*
 * Holds a rectangle, a layout entry it creates itself and a page overlay, and writes them as one
 * entry to a StreamTableWriter. Render sets the writer's encryptor from FindNode and writes the
 * node followed by a fixed set of name/value pairs. Those pairs refer to the layout and the
 * overlay by identifier. Render then closes the entry and renders the layout after it.
 */
using System.Collections;
using System.Drawing;

internal sealed class ShapeElement4 : ItemBase, ISerializer
{
    private readonly ReportEntry layout;

    private readonly PageOverlay overlay;

    private readonly RectangleF bounds = RectangleF.Empty;

    internal ShapeElement4(RenderContext4 context, RectangleF rectangle, PageOverlay pageOverlay)
        : base(context)
    {
        bounds = rectangle;
        layout = new ReportEntry(context);
        overlay = pageOverlay;
    }

    internal ReportEntry GetLayout()
    {
        return layout;
    }

    /// <summary>
    /// The references and options dictionaries are ignored.
    /// </summary>
    void ISerializer.Render(StreamTableWriter writer, IDictionary references, IDictionary options)
    {
        Render(writer);
    }

    public override void Render(StreamTableWriter writer)
    {
        writer.SetEncryptor(FindNode());
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580292473));
        writer.WriteNameValue(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580292364));
        writer.WriteNameValue(StringDecoder2.GetString(1580292354), StringDecoder2.GetString(1580249058));
        writer.WriteNameValue(StringDecoder2.GetString(1580293765), StringDecoder2.GetString(1580250820));
        writer.WriteNameInteger(StringDecoder2.GetString(1580292372), 132);
        writer.WriteNameRectangle(StringDecoder2.GetString(1580292399), bounds);
        writer.WriteNameValue(StringDecoder2.GetString(1580291034), layout.GetIdentifier());
        writer.WriteNameValue(StringDecoder2.GetString(1580291016), overlay.GetIdentifier());
        writer.WriteNameString(StringDecoder2.GetString(1580292460), StringDecoder2.GetString(1580250841));
        writer.WriteEndArray();
        writer.WriteEnd();
        // The layout is written only after this entry is ended, so its output follows this one
        // rather than nesting inside it.
        layout.Render(writer);
    }
}
