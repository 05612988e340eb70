/*
 * A Shape of drawing type Polygon; the collection is passed to the base twice.
 */
using Aspose.Cells.Drawing;

#nullable disable
internal sealed class PolygonShape2 : Shape
{
    internal PolygonShape2(ShapeCollection c)
      : base(c, MsoDrawingType.Polygon, (object) c)
    {
    }
}
