/// <summary>
/// Measures blp bounds, builds an egv transform for an ElementStore, and converts vup geometry with
/// it.
/// </summary>
internal interface IGeometryConverter {
    System.Drawing.RectangleF GetBounds(blp geometry);
    egv GetTransformFor(ElementStore store);
    oqx ConvertGeometry(vup geometry, egv transform, string name);
}
