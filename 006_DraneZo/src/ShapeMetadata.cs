/*
 * Describes tdd objects as nineteen read-write properties and reports ElementBindings.elementType
 * from its second type override. The last two names registered here are also registered by the
 * layer, image, feature and summary descriptions.
 */
#pragma warning disable
internal sealed partial class ShapeMetadata : wer
{
    static ShapeMetadata()
    {
        targetType = typeof(tdd);
    }

    public override void RegisterEntries()
    {
        // All nineteen entries use qjg.ReadWrite; none is registered as read-only.
        dsjz(LocalizedStrings.zdm(1905918115), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905664197), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918096), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918090), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905921975), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918201), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918166), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918168), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918013), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905917994), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905917976), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918066), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918061), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905921976), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905712824), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905376967), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905584058), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918329), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918045), qjg.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ClrType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type __nabbe45c18e3237e27db31899()
    {
        // Reading this static field first runs the ElementBindings static constructor if it has
        // not run yet, so the field is already set to typeof(cff).
        return ElementBindings.elementType;
    }
}
#pragma warning restore
