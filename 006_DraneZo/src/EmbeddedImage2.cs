/*
 * Carries an embedded image's bytes together with its bounds and an optional TransformMatrix4.
 * OnBeforeWrite writes fixed named entries, the bounds rectangle, the matrix when one is set, and
 * a registry entry. Write sends the raw bytes of the content stream and then runs the base write.
 * The content stream must be set before Write runs, and bounds default to an empty rectangle.
 */
using System.IO;
using System.Drawing;

internal sealed class EmbeddedImage2 : KindOverride
{
    private MemoryStream contentStream;
    /// <summary>
    /// Optional: when this is null, OnBeforeWrite writes no matrix entry.
    /// </summary>
    private TransformMatrix4 fill;
    private RectangleF bounds;

    public EmbeddedImage2(GenerationContext generationContext)
        : base(generationContext)
    {
    }

    internal override void OnBeforeWrite(ContentWriter3 writer)
    {
            base.OnBeforeWrite(writer);
            writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293095));
            writer.WriteNamedString(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580293108));
            writer.WriteNamedInt(StringDecoder2.GetString(1580293000), 1);
            writer.WriteNamedRectangle(StringDecoder2.GetString(1580293016), bounds);
            if (fill != null)
            {
                writer.WriteNamedMatrix(StringDecoder2.GetString(1580293036), fill);
            }
            // The registry writes its own entry under the decoded name after the image's own
            // entries.
            context.GetRegistry().cglw(writer, StringDecoder2.GetString(1580293026));
    }
    
    public override void Write(ContentWriter3 writer)
    {
        // GetBuffer returns the whole underlying array, which can be longer than the written data,
        // so the count is limited to the stream's Length.
        this.WriteBytes(contentStream.GetBuffer(), 0, (int) this.contentStream.Length);
        
        base.Write(writer);
    }

    internal RectangleF GetBounds()
    {
        return bounds;
    }

    internal void SetBounds(RectangleF value)
    {
        bounds = value;
    }

    internal TransformMatrix4 GetFill()
    {
        return fill;
    }

    internal void SetFill(TransformMatrix4 value)
    {
        fill = value;
    }

    internal MemoryStream GetContentStream()
    {
        return contentStream;
    }

    internal void SetContentStream(MemoryStream value)
    {
        contentStream = value;
    }

}
