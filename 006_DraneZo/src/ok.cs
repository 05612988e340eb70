/// <summary>
/// Two property rules, each supplying a key name, value kind, inheritance flag and initial value to
/// its parser base. TrueRule is inherited and starts from Standard2. ResolvingRule is not inherited
/// and starts from DefaultColor. For a null, currentColor or inherit value it computes the engine's
/// Color property for the element, and it passes any other value to the base resolver.
/// </summary>
internal sealed class TrueRule : ValueParserBase
{

    public override string GetKeyName()
    {
        return "kodifier_db_ops";
    }
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.code_obj217;
    }

    public override bool IsInherited()
    {
        bool notApplicableValue = true;
        return notApplicableValue;
    }


    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

}
internal sealed class ResolvingRule : NamedColorParser
{

    public override string GetKeyName()
    {
        return "emph_begin213";
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.emph_begin213;
    }

    public override bool IsInherited()
    {
        bool notApplicableValue = false;
        return notApplicableValue;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.DefaultColor;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        // CurrentColor and Inherit are compared by reference, so only those exact catalog
        // instances take this path.
        if (value == null
            || (CssValue3)ValueCatalog.Palette.CurrentColor == value
            || (CssValue3)ValueCatalog.Palette.Inherit == value)
        {
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Color));
        }
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}
