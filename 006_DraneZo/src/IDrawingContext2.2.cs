/// <summary>
/// Every method returns IDrawingContext2, so calls can be chained; the interface also inherits
/// IDocumentFactory's members.
/// </summary>
interface IDrawingContext2 : IDocumentFactory
{
    /// <summary>
    /// Returning a context rather than void lets Save begin a chain such as
    /// Save().Rotate(...).Restore().
    /// </summary>
    IDrawingContext2 Save();
    IDrawingContext2 Restore();
    IDrawingContext2
        ApplyMatrix(
            double p0,
            double p1,
            double p2,
            double p3,
            double p4,
            double p5
        );
    IDrawingContext2 Rotate(double p0);
    IDrawingContext2
        ApplyStyle(StyleSettings p0);
    IDrawingContext2
        ApplyBrush(BrushSettings p0);
    IDrawingContext2 Scale(double p0);
    IDrawingContext2 SetDashPattern(
        double[] p0,
        double p1
    );
    IDrawingContext2
        AppendPath(RenderingIntent2 p0);
    IDrawingContext2
        SetLineWidth(double p0);
    IDrawingContext2 SetName(string p0);
}
