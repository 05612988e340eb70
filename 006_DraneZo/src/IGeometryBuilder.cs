/// <summary>
/// Fluent geometry builder: every method returns IGeometryBuilder, so calls chain through
/// Begin/End, curves, rotation, scaling, transforms, path appends, clipping, width and naming.
/// </summary>
internal interface IGeometryBuilder : IDocumentNode4
{
    IGeometryBuilder Begin();
    IGeometryBuilder End();
    IGeometryBuilder CurveTo(double c1, double c2, double c3, double c4, double c5, double c6);
    IGeometryBuilder Rotate(double angle);
    IGeometryBuilder Transform(fkl matrix);
    IGeometryBuilder AddPath(glz path);
    IGeometryBuilder Scale(double factor);
    /// <summary>
    /// The dash array comes together with a phase value.
    /// </summary>
    IGeometryBuilder SetDashes(double[] dashes, double phase);
    IGeometryBuilder SetClip(RenderingIntentKind intent);
    IGeometryBuilder SetWidth(double width);
    IGeometryBuilder SetName(string name);
}
