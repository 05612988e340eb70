/*
 * Describes the non-shorthand "color" entry, whose value map holds one "color" entry filled once
 * in the static constructor. ComputeValue first tries ParseOptionalValue and falls back to the
 * base computation. It rejects negative length results by throwing.
 */
using System.Runtime.CompilerServices;

internal sealed class ExtendedValueProvider : ResolverBase4
{
    private static Registry2<CssValue3> valueMap;

    static ExtendedValueProvider()
    {
        valueMap = new Registry2<CssValue3>();
        valueMap.Add("color", ValueCatalog.Palette.ColorDefault);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return "color";
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Color;
    }

    [SpecialName]
    public override bool IsShorthand()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.ColorDefault;
    }

    public override Registry2<CssValue3> GetValueMap()
    {
        return valueMap;
    }

    /// <summary>
    /// A CssLength or CssLength3 whose float value, read in its own primitive type, is below 0
    /// throws the exception that CharUtils.DuplicateName builds from its CSS text; other results
    /// pass through unchanged.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement lt0, StyleEngine propertyContext)
    {
        CssValue3 obj = ParseOptionalValue(lt0, propertyContext);
        if (obj == null)
        {
            obj = base.ComputeValue(lt0, propertyContext);
        }
        NotSupportedWriter writer = obj as NotSupportedWriter;
        if (writer != null)
        {
            if (writer is CssLength || writer is CssLength3)
            {
                if (writer.GetFloatValue(writer.PrimitiveType) < 0f)
                {
                    throw CharUtils.DuplicateName(writer.CSSText);
                }
            }
        }
        return obj;
    }
}
