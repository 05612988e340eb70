/*
 * Creates a resource from a Color, a session and an opacity, and offers TryMeasure, which pairs an
 * out size with a bool result.
 */
using System.Drawing;

internal interface IBrushFactory
{
    ITypedResource CreateBrush(Color color, IDocumentSession3 session, float opacity);
    bool TryMeasure(out SizeF size);
}
