/// <summary>
/// Renderer whose two overrides do nothing. It is active from construction.
/// </summary>
internal sealed class EmptyRenderer : ModelBase
{
    /// <inheritdoc />
    public EmptyRenderer(string tag, ReportElement context)
    {
        eqwd = tag;
        target = context;
        isActive = true;
    }

    /// <inheritdoc />
    public override void __nf63639a1497252807e5ada94(ReportElement context)
    {
    }

    /// <inheritdoc />
    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
