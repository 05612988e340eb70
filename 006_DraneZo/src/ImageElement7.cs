using System.Drawing;
using System.IO;

internal sealed class ImageElement7 : XObjectContentWriter
{
    #region Private properties
    /// <summary>
    /// Image data stream.
    /// </summary>
    internal MemoryStream ContentStream
    {
        get { return contentStream; }
        set { contentStream = value; }
    }

    /// <summary>
    /// Bounding rectangle.
    /// </summary>
    internal RectangleF Bounds
    {
        get { return bounds; }
        set { bounds = value; }
    }

    internal IPathBuilder4 Hyperlink
    {
        get { return hyperlink; }
        set { hyperlink = value; }
    }
    #endregion

    #region Private fields
    private MemoryStream contentStream;
    private IPathBuilder4 hyperlink;
    private RectangleF bounds = RectangleF.Empty;
    #endregion

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="context">Rendering context.</param>
    public ImageElement7(RenderContext4 context) : base(context)
    {
    }

    /// <summary>
    /// Fill the object's information dictionary.
    /// </summary>
    /// <param name="writer">Dictionary writer.</param>
    internal override void OnPrepare(StreamTableWriter writer)
    {
        base.OnPrepare(writer);
        writer.WriteNameValue(StringDecoder2.DecodeString(1580290188), StringDecoder2.DecodeString(1580293095));
        writer.WriteNameValue(StringDecoder2.DecodeString(1580293431), StringDecoder2.DecodeString(1580293108));
        writer.WriteNameInteger(StringDecoder2.DecodeString(1580293000), 1);
        writer.WriteNameRectangle(StringDecoder2.DecodeString(1580293016), bounds);
        if (hyperlink != null)
        {
            writer.WriteNameMatrix(StringDecoder2.DecodeString(1580293036), hyperlink);
        }
        layoutHost.GetLookup().ewek(writer, StringDecoder2.DecodeString(1580293026));
    }

    /// <summary>
    /// Write the image data to the output.
    /// </summary>
    /// <param name="writer">Output writer.</param>
    public override void Render(StreamTableWriter writer)
    {
        WriteText(contentStream.GetBuffer(), 0, (int)contentStream.Length);
        base.Render(writer);
    }
}
