/// <summary>
/// Shared do-nothing implementation: GetFormat returns null, Bind returns the same instance,
/// SetFormat, Reset and IsEnabled writes are ignored, IsEnabled always reads true, and Kind is
/// CacheKind.None.
/// </summary>
internal sealed class NullFormat : ArrayRangeView2, ArgumentBase
{
    private NullFormat()
    {
    }

    internal static readonly NullFormat Instance = new NullFormat();

    public Cursor2 GetFormat(EvalContext3 context)
    {
        return null;
    }

    public ArrayRangeView2 Bind(EvalContext3 context)
    {
        return this;
    }

    public void SetFormat(EvalContext3 context, Cursor2 cursor)
    {
    }

    public CacheKind Kind
    {
        get
        {
            return CacheKind.None;
        }
    }

    public void Reset(EvalContext3 context)
    {
    }

    public bool IsEnabled
    {
        get
        {
            return true;
        }
        set
        {
        }
    }
}
