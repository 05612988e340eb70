/// <summary>
/// Parses a property that takes one or two values into a list, then pads a single value to two at
/// resolve time so the base resolver always sees a pair; the initial value is a one-item list
/// holding Palette.Standard2.
/// </summary>
internal sealed class ArgumentListFunction : ValueParserBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376404);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ArgumentList;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[] { Palette.Standard2 });
    }

    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        CssValueList values = new CssValueList();
        for (; token != null; token = token.Floor())
        {
            values.AddItem(base.ComputeValue(token, engine));
        }

        // Three or more items are rejected, and the error carries the list's CSS text; one or two
        // items pass.
        if (values.Length > 2)
        {
            throw CharUtils.DuplicateName(values.CSSText);
        }

        return values;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        CssValueList values = (CssValueList)value;
        // Duplicates a lone item in place on the passed list, e.g. [x] becomes [x, x] before the
        // base resolver runs.
        if (values.Length == 1)
        {
            values.AddItem(values[0]);
        }

        return base.ResolveValue(element, engine, boundary, declaration, values, index);
    }
}
