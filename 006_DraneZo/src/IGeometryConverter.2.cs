/// <summary>
/// Converts nodes to rectangles and contexts to erw geometry, and turns a source, a geometry and a
/// name into an hsx.
/// </summary>
internal interface IGeometryConverter
{
    System.Drawing.RectangleF ToRectangle(UnsafeNode node);
    erw Convert(Context context);
    hsx Transform(vsx source, erw geometry, string name);
}
