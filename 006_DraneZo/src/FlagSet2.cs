/// <summary>
/// Holds four independent display flags behind plain getters and setters. A new instance starts
/// with grid, snap-to-grid and rulers on, because the constructor sets them through the setters.
/// Borders start off, because that field keeps its default false.
/// </summary>
internal sealed class FlagSet2
{
    private bool showBorders;

    private bool showGrid;

    private bool snapToGrid;

    private bool showRulers;

    public FlagSet2()
    {
        this.SetShowGrid(true);
        this.SetSnapToGrid(true);
        this.SetShowRulers(true);
    }

    internal bool GetShowBorders()
    {
        return this.showBorders;
    }

    internal void SetShowBorders(bool value)
    {
        this.showBorders = value;
    }

    internal bool GetShowGrid()
    {
        return this.showGrid;
    }

    internal void SetShowGrid(bool value)
    {
        this.showGrid = value;
    }

    internal bool GetSnapToGrid()
    {
        return this.snapToGrid;
    }

    internal void SetSnapToGrid(bool value)
    {
        this.snapToGrid = value;
    }

    internal bool GetShowRulers()
    {
        return this.showRulers;
    }

    internal void SetShowRulers(bool value)
    {
        this.showRulers = value;
    }
}
