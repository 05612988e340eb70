/*
 * Supplies fixed type metadata to the tbi base (a string-table name, a CssValueKind code,
 * non-nullable status, a default value and an allowed-value cache) and rewrites one input value to
 * that default before the base conversion.
 */
using System.Runtime.CompilerServices;

internal sealed class DefaultTypeMapper : tbi
{
    [SpecialName]
    public override string GetTypeName()
    {
        return StringTable2.GetString2(-1499709955);
    }

    [SpecialName]
    public override CssValueKind GetTypeCode()
    {
        return CssValueKind.dokh;
    }

    [SpecialName]
    public override bool IsNullable()
    {
        return false;
    }

    public override ConvertedType GetDefaultValue()
    {
        return fbr.fbt.bnkk;
    }

    public override CssCache<ConvertedType> GetAllowedValues()
    {
        return fbr.fbx.fby.booa;
    }

    public override ConvertedType __neadd128748da1084a5236096(HtmlElement element, CssResolveOptions options, PseudoElementKind kind, StyleDeclaration declaration, ConvertedType value, int index)
    {
        // The bnmd value maps straight to the default bnkk without reaching the base logic; every
        // other value is handled by the base.
        if (value == fbr.fbt.bnmd)
        {
            return fbr.fbt.bnkk;
        }

        return base.__neadd128748da1084a5236096(element, options, kind, declaration, value, index);
    }
}
