/// <summary>
/// Clonable builder that produces a BuiltShape within bounds, filled or not, and checks its own
/// validity.
/// </summary>
internal interface IShapeBuilder
{
    IShapeBuilder Clone();
    BuiltShape Build(System.Drawing.RectangleF bounds, RenderTarget2 target, bool fill);
    bool IsValid();
}
