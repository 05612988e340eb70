/*
 * Describes one CSS property that is not inherited by default and has value kind evqg. Its initial
 * value is Registry6.Defaults.emyp, returned directly and also stored under one string-table key
 * in a registry that all instances share.
 */
#pragma warning disable 1591

internal sealed class CssFlagProperty : CodecBase
{
    static Registry2<CssValue> initialValues;

    /// <summary>
    /// The static constructor runs once, before the type is first used, so the shared registry is
    /// always filled before GetInitialValues can return it.
    /// </summary>
    static CssFlagProperty()
    {
        initialValues = new Registry2<CssValue>();
        initialValues.guzc(StringTable5.Lookup(-844740210),
            Registry6.Defaults.emyp);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetElementName()
    {
        return StringTable5.Lookup(-844726677);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetElementKind()
    {
        return ValueKind3.evqg;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInheritedByDefault()
    {
        return false;
    }

    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.emyp;
    }

    public override Registry2<CssValue> GetInitialValues()
    {
        return initialValues;
    }
}
#pragma warning restore 1591
