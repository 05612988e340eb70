/// <summary>
/// Section builder that keeps a handler and, in BuildDefaults, registers one default parameter: a
/// flagged computed node whose function pow returns its first argument unchanged. ResolveResult
/// expects a Cursor, reports an error through the source context otherwise, and returns the
/// cursor's out argument.
/// </summary>
internal class BaseModelBuilder : SectionBase
{
    internal BaseModelBuilder(ExecutionContext owner, ConverterContext reference, SectionBase handler)
        : base(owner, reference)
    {
        Handler = handler;
    }

    /// <summary>
    /// Override default initialization methods
    /// </summary>
    protected override void BuildDefaults()
    {
        MappingTable specificElementParameters = new MappingTable(1);
        // pow is passed as the computation, so the default node's value is simply its input.
        specificElementParameters[EntryRegistry.PresetEntry04] = new FlaggedValue(new ComputedNode(GetOwner(), StringTable5.Lookup(-843804957), pow, 0, Mode5.Computed),
            true, false, true);
        SetDefaults(specificElementParameters);
    }

    private static Value2 pow(Value2 x, Value2[] bases)
    {
        Value2 power = x;
        return power;
    }

    internal Value2 ResolveResult(Value2 x, Value2[] bases)
    {
        Cursor material = x as Cursor;
        // The error is reported against the context of the current source.
        if (material == null)
        {
            ConverterContext loc = Source.GetContext();
            Diagnostics2.ReportError(loc, null);
        }
        ArgumentNode yValue;
        material.GetArgument(out yValue);
        return yValue;
    }
}
