/// <summary>
/// Defines a non-inherited style property of kind OperatorSpacing whose computed value may not be a
/// negative length. When the declaration has no selected entry at the given index, it falls back to
/// the computed OperatorSpacingBase value.
/// </summary>
internal sealed class OperatorSpacing : ValueParserBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724495);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.OperatorSpacing;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        CssValue3 value = base.ComputeValue(measurement, engine);
        NotSupportedWriter primitive = value as NotSupportedWriter;
        if (primitive != null)
        {
            if (primitive is CssLength || primitive is CssLength3)
            {
                // Only the two length types are checked, so -2 as a length throws an error built
                // from its CSS text, while other primitive values pass through.
                if (primitive.GetFloatValue(primitive.PrimitiveType) < 0f)
                {
                    throw CharUtils.DuplicateName(primitive.CSSText);
                }
            }
        }
        return value;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        NodeState entry = declaration.FindEntryById(index);
        if (entry == null || !entry.IsSelected())
        {
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.OperatorSpacingBase));
        }
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}
