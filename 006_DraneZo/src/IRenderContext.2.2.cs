/// <summary>
/// Supplies idb, fsh and jln objects and tries to resolve an ITextStyle; by the Try pattern, style
/// is meaningful only when it returns true.
/// </summary>
internal interface IRenderContext
{
    idb GetCanvas();

    fsh GetPen();

    jln GetBrush();

    bool TryResolve(ant source, IShapeFactory2 factory, int index, IPathContext context, out ITextStyle style);
}
