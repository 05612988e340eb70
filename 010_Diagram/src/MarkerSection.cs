/*
 * Text node built with 0, "Text" and 16573 whose opacity is fixed at 122.
 */
using Aspose.Diagram;

sealed class MarkerSection : TextNodeBase
{
    public MarkerSection() : base(0, "Text", 16573)
    {
    }

    override protected byte GetOpacity()
    {
        return 122;
    }
}
