/// <summary>
/// Holds an image's bounds, name, raw bytes and alternative text, and stores and returns the byte
/// array as given. Accept(ShapeVisitor) hands this object to the visitor's Visit method, while
/// Accept(TextWriter) writes nothing.
/// </summary>
internal sealed class PictureData : IDrawable2
{
    internal PictureData(global::System.Drawing.RectangleF bounds, string name, byte[] imageBytes, string altText)
    {
        this.bounds = bounds;
        this.name = name;
        this.imageBytes = imageBytes;
        this.altText = altText;
    }

    public global::System.Drawing.RectangleF GetBounds()
    {
        return this.bounds;
    }

    public string GetName()
    {
        return this.name;
    }

    public byte[] GetImageBytes()
    {
        return this.imageBytes;
    }

    public string GetAltText()
    {
        return this.altText;
    }

    public override void Accept(ShapeVisitor visitor)
    {
        visitor.Visit(this);
    }

    public override void Accept(global::System.IO.TextWriter writer)
    {
    }

    private string name;

    private global::System.Drawing.RectangleF bounds;

    private string altText;

    private byte[] imageBytes;
}
