/*
 * A text block whose bounds stretch by a stored extent. Its frame is built by laying out rows
 * first and then rendering them to a glyph path.
 */
using System.Drawing;
internal sealed class ExtentBox : TextBlock2 {
    private float extent;
    internal float GetExtent() {
        return extent;
    }
    internal void SetExtent(float overlineHeight) {
        extent = overlineHeight;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override RectangleF GetBounds() {
        float left = GetLeft();
        // The top is the location's Y minus the height, and the extent adds to the height. For
        // example, Y 50, height 20 and extent 5 give top 30 and height 25.
        RectangleF result = new RectangleF(left, GetLocation().Y - GetSize().Height, GetSize().Width, GetSize().Height + extent);
        return result;
    }
    public override GraphicsPath2 CreateFrame(bool forceContinuation = false) {
        RowWriter rowWriter = new RowWriter(this);
        rowWriter.Build();
        // The renderer takes the writer filled by rowWriter.Build, so rows must be built first.
        TextPathRenderer renderer = new TextPathRenderer(this, rowWriter.GetWriter(), forceContinuation);
        renderer.Build();
        return renderer.GetGlyphPath();
    }
}
