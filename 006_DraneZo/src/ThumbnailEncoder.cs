/*
 * Writes a fixed-size image, with an optional thumbnail, through the base writer. OnBeforeWrite
 * emits named header values, including the width, the height and, when a thumbnail exists, its
 * format index. Write runs the image callback into the buffer stream, then performs the base
 * write, then appends the thumbnail.
 */
using System;
internal sealed class ThumbnailEncoder : KindOverride {
    private readonly System.Drawing.Size size;
    private readonly System.Action<System.IO.Stream> imageWriter;
    private readonly SizedStreamWriter thumbnailWriter;
    internal ThumbnailEncoder(System.Drawing.Size size, System.Action<System.IO.Stream> writeImage, System.Action<System.IO.Stream> writeThumbnail, GenerationContext context) : base(context) {
        this.size = size;
        imageWriter = writeImage;
        bool isDisabled = !context.IsEnabled();
        // A thumbnail writer exists only when a thumbnail callback is given and the context
        // reports not enabled. Otherwise it stays null, and both Write and OnBeforeWrite skip the
        // thumbnail.
        if (writeThumbnail != null && isDisabled) {
            thumbnailWriter = new SizedStreamWriter(size, writeThumbnail, context);
        }
    }
    public override void Write(ContentWriter3 writer) {
        imageWriter(GetBufferStream());
        base.Write(writer);
        if (thumbnailWriter != null) {
            thumbnailWriter.Write(writer);
        }
    }
    internal override IFilterStage CreateFilter() {
        return new ContentWriterFactory();
    }
    internal override void OnBeforeWrite(ContentWriter3 writer) {
        writer.WriteNamedString(StringDecoder2.DecodeString(1580290188), StringDecoder2.DecodeString(1580293095));
        writer.WriteNamedString(StringDecoder2.DecodeString(1580293431), StringDecoder2.DecodeString(1580245113));
        writer.WriteNamedInt(StringDecoder2.DecodeString(1580245004), size.Width);
        writer.WriteNamedInt(StringDecoder2.DecodeString(1580244995), size.Height);
        writer.WriteNamedString(StringDecoder2.DecodeString(1580246129), string.Format(StringDecoder2.DecodeString(1580293588), (object)EncodingMode.GetMedium().GetName()));
        writer.WriteNamedInt(StringDecoder2.DecodeString(1580290704), 8);
        if (thumbnailWriter != null) {
            writer.WriteNamedString(StringDecoder2.DecodeString(1580245046), thumbnailWriter.FormatIndex());
        }
    }
}
