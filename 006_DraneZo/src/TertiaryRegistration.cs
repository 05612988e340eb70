internal sealed partial class TertiaryRegistration : RecordBase
{
    static TertiaryRegistration()
    {
        // The target type is cached once, before first use of the class.
        eyju = typeof(TertiaryBindingTarget);
    }
    public override void RegisterEntries()
    {
        // Only the two entries common to all three tables are registered here.
        cqip(LiteralResolver.cvvz(-1745934434), EntryFlags.Default);

        cqip(LiteralResolver.cvvz(-1746835686), EntryFlags.Default);
    }


    [System.Runtime.CompilerServices.SpecialName]

    public override System.Type GetTargetType()
    {
        return eyju;
    }


    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetContainerType()
    {
        return ExpressionFunctions.targetType;
    }
}
