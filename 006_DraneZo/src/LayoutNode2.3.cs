/// <summary>
/// Layout binding context that keeps position, spacing, style and grid size in public fields.
/// UpdateState passes the object itself to CalculateState, SetParent stores the render context, and
/// Reset does nothing.
/// </summary>
internal sealed class LayoutNode2 : BindingContext
{
    public float Left;
    public float Top;
    public float Spacing;
    public TextStyle Style;
    public int Rows;
    public int Columns;

    public override string GetLabel()
    {
        return StringTable.Get(391567782);   
    }

    public override void UpdateState()
    {
        CalculateState(this);
    }

    public override void SetParent(RenderContext3 context)
    {
        Parent = context;
    }

    public override void Reset(RenderContext3 context)
    {
    }

}
