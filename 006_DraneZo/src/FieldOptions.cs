/// <summary>
/// Bundles active and visible flags, a column and an optional precision, all fixed by the
/// constructor and read through getters.
/// </summary>
internal class FieldOptions : INullableFlags
{
    private bool active;
    private bool visible;
    private IBufferOperations column;
    /// <summary>
    /// Not set by the constructor; GetFormatter returns null unless a derived class assigns it.
    /// </summary>
    protected INamedNodeCollection formatter;
    /// <summary>
    /// Stays null when the caller omits precision.
    /// </summary>
    private int? precision;

    public FieldOptions(bool active, bool visible, IBufferOperations column, int? precision = null)
    {
        this.visible = visible;
        this.active = active;
        this.column = column;
        this.precision = precision;
    }

    public bool GetActive()
    {
        return active;
    }

    public bool GetVisible()
    {
        return visible;
    }

    public IBufferOperations GetColumn()
    {
        return column;
    }

    public INamedNodeCollection GetFormatter()
    {
        return formatter;
    }

    public int? GetPrecision()
    {
        return precision;
    }
}
