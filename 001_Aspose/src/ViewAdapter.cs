/// <summary>
/// Read-only wrapper in which each getter forwards directly to the matching ReadContext method
/// (mud, mug, muh, mui, mue, muc), adding no logic or caching of its own.
/// </summary>
internal sealed class ViewAdapter
{
    private readonly ReadContext context;

    public ViewAdapter(ReadContext context)
    {
        this.context = context;
    }

    public CellBorder GetOutline()
    {
        return this.context.mud();
    }

    public CellFill GetFill()
    {
        return this.context.mug();
    }

    public CellFill GetShading()
    {
        return this.context.muh();
    }

    public CellFill GetBorder()
    {
        return this.context.mui();
    }

    public bool IsVisible()
    {
        return this.context.mue();
    }

    public CellLink GetHyperlink()
    {
        return this.context.muc();
    }
}
