/// <summary>
/// Describes a non-inherited option-set value. Its allowed values are two palette entries
/// registered in the static constructor and shared by every instance, and its initial value is the
/// first of them.
/// </summary>
internal sealed class OptionSetDescriptor : NamedValueParser
{
    /// <summary>
    /// Runs once, before the type is first used.
    /// </summary>
    static OptionSetDescriptor()
    {
        allowedValues = new Registry2<CssValue3>();
        allowedValues.Register("v44aEl3NJs", ValueCatalog.Palette.First);
        allowedValues.Register("v44aE4aOux", ValueCatalog.Palette.Second);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return "KkXRn4Hi36";
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.OptionSet;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.First;
    }

    public override Registry2<CssValue3> GetAllowedValues()
    {
        return allowedValues;
    }

    private static Registry2<CssValue3> allowedValues;
}
