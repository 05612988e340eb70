/*
 * Declares an empty BaseEngine subclass with a parameterless constructor.
 */
using Aspose.Cells;

internal sealed class PlainBitmapRenderer : BaseEngine
{
    public PlainBitmapRenderer()
    {
    }
}
