/*
 * Describes one CSS property that is not inherited by default and has value kind ewido. Its
 * initial value is Registry6.Defaults.emyp, which is returned directly and also stored under one
 * string-table key in a registry that every instance shares.
 */
#pragma warning disable 1591

internal sealed class CssKeywordProperty : CodecBase
{
    static Registry2<CssValue> initialValues;

    /// <summary>
    /// Runs once per type, before first use, so every instance gets the same registry object that
    /// is already filled.
    /// </summary>
    static CssKeywordProperty()
    {
        initialValues = new Registry2<CssValue>();
        initialValues.guzc(StringTable5.Lookup(-844740210),
            Registry6.Defaults.emyp);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetElementName()
    {
        return StringTable5.Lookup(-844726658);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetElementKind()
    {
        return ValueKind3.ewido;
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
