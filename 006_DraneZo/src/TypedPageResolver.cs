/*
 * Column-gap provider: fixed name and kind, rejects negative lengths or percentages after base
 * parsing, and falls back to the context when the declaration entry fails its check.
 */
using DraneZo;
using System.Runtime.CompilerServices;

internal sealed class TypedPageResolver : ProviderBase
{
    [SpecialName]
    public override string DisplayName()
    {
        return StringTable.amnu(-293238848);
    }

    [SpecialName]
    public override ColumnKind ValueKind()
    {
        return ColumnKind.ColumnGap;
    }

    [SpecialName]
    public override bool IsTransient()
    {
        return false;
    }

    public override CssValue DefaultType()
    {
        return TypeRegistry.CssNamedValues.ezdr;
    }

    public override CssValue __n907ef83bcc58820b11d2add3(IAttributeValue value, BindingContext context)
    {
        CssValue result = base.__n907ef83bcc58820b11d2add3(value, context);
        PrimitiveValue primitive = result as PrimitiveValue;

        // Only length and percentage primitives are checked, and the test is strictly below zero,
        // so 0 passes while a negative value throws with its CSS text; null or non-primitive
        // results are returned unchanged.
        if (primitive != null && (primitive is LengthValue || primitive is PercentValue) && primitive.__n8552c86bfabaad30ace672a8(primitive.PrimitiveType) < 0f)
        {
            throw ErrorFactory.dntc(primitive.CSSText);
        }

        return result;
    }

    public override CssValue ReadOrDefault(DomElement element, BindingContext context, SessionToken token, CssStyleDeclaration declaration, CssValue inherited, int index)
    {
        CssPropertyEntry entry = declaration.FindEntryByIndex(index);
        if (entry != null && entry.gznf())
        {
            return base.ReadOrDefault(element, context, token, declaration, inherited, index);
        }

        // Reached when no entry exists at index or gznf() is false, and then declaration and
        // inherited are ignored in favour of the context's FontSize value.
        return context.dzsk(element, token, context.dzsf(ColumnKind.FontSize));
    }
}
