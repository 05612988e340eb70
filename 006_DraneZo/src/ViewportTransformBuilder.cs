/// <summary>
/// Builds a pure translation matrix: identity scale, no skew, and an offset equal to the context
/// box's left and top converted to points. The matrix is created through the graphics backend
/// behind the context's border.
/// </summary>
internal sealed class ViewportTransformBuilder : ILayoutBuilder
{
    public IMatrix BuildLayout(IRenderingSession session, IRenderContext3 context)
    {
        IGraphicsContext2 graphics = context.GetBorder();
        float a = 1.0f;
        float b = 0.0f;
        float c = 0.0f;
        float d = 1.0f;
        float e = (float)context.GetBox().GetLeft().ConvertTo(Unit.Point);
        float f = (float)context.GetBox().GetTop().ConvertTo(Unit.Point);
        IMatrix result = ((IGraphicsBackend)graphics).CreateMatrix(a, b, c, d, e, f);
        return result;
    }
}
