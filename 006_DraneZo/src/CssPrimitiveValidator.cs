/*
 * A CSS property handler of value type 224 whose initial value is a fixed palette entry. It parses
 * through the base class but rejects negative lengths. It resolves from the engine's property of
 * type 230 when the declaration entry at the given index is selected.
 */
using System.Runtime.CompilerServices;

internal sealed class CssPrimitiveValidator : ValueParserBase
{
    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724555);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)224;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        NotSupportedWriter typedProgress = null;
        CssValue3 parsedValue = base.ComputeValue(measurement, engine);
        NotSupportedWriter primitiveValue = parsedValue as NotSupportedWriter;
        // typedProgress is still null here, so it takes the parsed value only when that value is a
        // NotSupportedWriter. Any other result skips the length check and is returned unchanged.
        if ((object)typedProgress == null && primitiveValue != null)
            typedProgress = primitiveValue;
        if ((object)typedProgress != null && (typedProgress is CssLength || typedProgress is CssLength3) && typedProgress.__n8191e79ac1da9f6b14e6f60f(typedProgress.PrimitiveType) < 0.0)
            throw CharUtils.DuplicateName(typedProgress.CSSText);

        return parsedValue;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 initialValue, int startIndex)
    {
        NodeState metadata = declaration.FindEntryById(startIndex);
        return metadata != null && metadata.IsSelected() ? engine.ComputeValue(element, boundary, engine.GetPropertyIndex((ValueKind2)230)) : base.ResolveValue(element, engine, boundary, declaration, initialValue, startIndex);
    }
}
