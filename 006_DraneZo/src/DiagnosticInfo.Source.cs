internal partial class DiagnosticInfo : BaseDescriptor
{
    public Descriptor Source;

    /// <summary>
    /// Passes context to the base descriptor and keeps source, which may be null.
    /// </summary>
    public DiagnosticInfo(Descriptor source, Context3 context) : base(context)
    {
        Source = source;
    }

    public override string ToString()
    {
        // A null Source adds nothing to the concatenation.
        return StringTable.Get(-566606490) + GetId().ToString() + StringTable.Get(-566606524) + Source?.ToString() + StringTable.Get(-566603648);
    }
}
