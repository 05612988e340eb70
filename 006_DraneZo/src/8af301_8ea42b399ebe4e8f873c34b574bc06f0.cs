/// <summary>
/// Pairs a visitor that chains three steps onto a builder with a plain record of an element's id,
/// size, name and description.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.Low)]
internal sealed class ChainVisitor : OperationBase
{
    public override void ApplyChain(IBuilderChain writer)
    {
        // Each call works on the result of the one before, so the order Use A, Wrap B, Use C is
        // kept.
        writer.Use<ChainStepA>().Wrap<ChainStepB>().Use<ChainStepC>();
    }
}

internal sealed class ElementInfo2
{
    /// <summary>
    /// Strings start empty and sizes start at -1, so a new record has no null fields.
    /// </summary>
    internal string id = string.Empty;

    internal float width = -1f;

    internal float height = -1f;

    internal string name = string.Empty;

    internal string description = string.Empty;

    public ElementInfo2() { }
}
