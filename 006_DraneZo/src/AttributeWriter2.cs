/*
 * Builds and writes a descriptor object for one font. The constructor uses the font's kind to pick
 * the embedded font-file object. Render writes the descriptor first, then that font file, then an
 * optional extra content stream. The descriptor copies the font's name and metrics and links the
 * other two objects by identifier. The extra stream is created only if layoutHost.IsEnabled() is
 * true at construction, and Render and WriteDescriptor check it again, so they expect the same
 * answer as at construction.
 */
using System;

internal sealed class AttributeWriter2 : ItemBase {
    private GlyphLayoutBase font;
    private NamedBase fontFile;
    private ContentStreamWriter4 contentWriter;

    internal AttributeWriter2(RenderContext4 host, GlyphLayoutBase font) : base(host) {
        this.font = font;
        // TrueType and OpenType get a NamedWriter and Type1 gets a ResourceSection, then both fall
        // through to Standard, which has no font file. Any other kind breaks out of the switch and
        // reaches the throw.
        switch (font.GetKind()) {
            default:
                break;
            case FontKind.TrueType:
            case FontKind.OpenType:
                fontFile = new NamedWriter(host, StringDecoder2.DecodeString(1580293356));
                goto case FontKind.Standard;
            case FontKind.Type1:
                fontFile = new ResourceSection(host);
                goto case FontKind.Standard;
            case FontKind.Standard:
                if (layoutHost.IsEnabled()) {
                    contentWriter = new ContentStreamWriter4(host);
                }
                return;
        }
        throw new System.InvalidOperationException(StringDecoder2.DecodeString(1580293174));
    }

    public override void Render(StreamTableWriter writer) {
        WriteDescriptor(writer);
        if (fontFile != null) {
            // font.ReadStream is called with the font file's content stream just before that
            // object renders, so the stream's content is settled before it is written out.
            font.ReadStream(fontFile.GetContentStream());
            fontFile.Render(writer);
        }
        if (layoutHost.IsEnabled()) {
            contentWriter.WriteRawByte(128);
            contentWriter.Render(writer);
        }
    }

    private void WriteDescriptor(StreamTableWriter writer) {
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        writer.WriteNameValue(StringDecoder2.DecodeString(1580290188), StringDecoder2.DecodeString(1580293514));
        writer.WriteNameValue(StringDecoder2.DecodeString(1580293371), string.Format(StringDecoder2.DecodeString(1580293588), font.Name()));
        writer.WriteNameInteger(StringDecoder2.DecodeString(1580293259), 80);
        writer.WriteNameFloat(StringDecoder2.DecodeString(1580293278), font.Ascent());
        writer.WriteNameFloat(StringDecoder2.DecodeString(1580293295), font.Descent());
        writer.WriteNameFloat(StringDecoder2.DecodeString(1580293309), font.Leading());
        writer.WriteNameInteger(StringDecoder2.DecodeString(1580293964), font.StyleFlagsValue());
        writer.WriteNameFloat(StringDecoder2.DecodeString(1580293955), font.Size());
        writer.WriteNameRectangle(StringDecoder2.DecodeString(1580293996), font.Bounds());
        if (layoutHost.IsEnabled()) {
            writer.WriteNameValue(StringDecoder2.DecodeString(1580294012), contentWriter.GetIdentifier());
        }
        // The key for the font-file link comes from the font-file object's own label, so each file
        // kind supplies its own entry name.
        if (fontFile != null) {
            writer.WriteNameValue(fontFile.GetLabel(), fontFile.GetIdentifier());
        }
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}
