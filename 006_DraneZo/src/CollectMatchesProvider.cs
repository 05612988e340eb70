/// <summary>
/// Describes a property that is not inherited, holds a list, and starts as the palette's None
/// value. ComputeValue splits the input with TokenSplitter, computes each piece through the base
/// FunctionParser, and adds the results to a CssValueList in input order.
/// </summary>
internal sealed class CollectMatchesProvider : global::FunctionParser
{
    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.String GetKeyName()
    {
        return global::StringDecoder2.GetString(1580379307);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::ValueKind2 GetValueType()
    {
        return global::ValueKind2.ValueList;
    }

    public override global::CssValue3 GetInitialValue()
    {
        return global::ValueCatalog.Palette.None;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override global::CssValue3 ComputeValue(global::IMeasurement value, global::StyleEngine engine)
    {
        global::CssValueList list = new global::CssValueList();
        foreach (global::IMeasurement part in global::TokenSplitter.Split(value))
        {
            global::CssValue3 computed = base.ComputeValue(part, engine);
            // A null result means the base parser produced nothing for that piece. The piece is
            // dropped, so input with no usable pieces gives an empty list.
            if (computed != null)
            {
                list.AddItem(computed);
            }
        }
        return list;
    }
}
