internal sealed partial class SecondaryRegistration : RecordBase
{
    static SecondaryRegistration()
    {
        // Set once per type before first use, so the getter never returns an unset value.
        eyhx = typeof(SecondaryBindingTarget);
    }


    public override void RegisterEntries()
    {
        cqip(LiteralResolver.cvvz(-1746834888), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746780733), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746800365), EntryFlags.Default);

        // These two keys match the closing entries of the other tables.
        cqip(LiteralResolver.cvvz(-1745934434), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746835686), EntryFlags.Default);
    }


    [System.Runtime.CompilerServices.SpecialName]

    public override System.Type GetTargetType()
    {
        return eyhx;
    }


    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetContainerType()
    {
        return ExpressionFunctions.targetType;
    }
}
