/// <summary>
/// Groups a layout mode, a render context and a view state into one mutable holder whose mode
/// starts as Normal; every field has a setter.
/// </summary>
internal sealed class LayoutState2
{
    private LayoutMode2 mode;

    private RenderContext source;

    private ViewState target;

    public LayoutState2(RenderContext context, ViewState view)
    {
        mode = LayoutMode2.Normal;
        source = context;
        target = view;
    }

    /// <summary>
    /// Passes the same context and view to a new holder and copies the current mode.
    /// </summary>
    public object Clone()
    {
        LayoutState2 copy = new LayoutState2(source, target);
        copy.SetMode(mode);
        return copy;
    }

    public LayoutMode2 GetMode()
    {
        return mode;
    }

    public void SetMode(LayoutMode2 value)
    {
        mode = value;
    }

    public RenderContext GetSource()
    {
        return source;
    }

    public void SetSource(RenderContext value)
    {
        source = value;
    }

    public ViewState GetTarget()
    {
        return target;
    }

    public void SetTarget(ViewState value)
    {
        target = value;
    }
}
