internal sealed partial class PrimaryRegistration : RecordBase
{
    static PrimaryRegistration()
    {
        // The static constructor runs before first use of the class, so the cached target type is
        // set before any registration or lookup reads it.
        exdy = typeof(BindingTarget2);
    }

    public override void RegisterEntries()
    {
        // Thirteen entries, all with default flags; the last two keys also appear at the end of
        // the other two tables, so every target type gets those two names.
        cqip(LiteralResolver.cvvz(-1746833233), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746833289), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746833339), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746204181), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746833363), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746833354), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746162563), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746833400), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746145760), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746833381), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1745934434), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746835686), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1745881881), EntryFlags.Default);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return exdy;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetContainerType()
    {
        // The container type is shared with the other tables, so all three report the same result
        // type.
        return ExpressionFunctions.targetType;
    }
}
