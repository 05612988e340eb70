/// <summary>
/// Declares an inherited List-kind property that accepts one keyword and computes a list value from
/// a token chain. GetInitialValue builds a new one-item list on every call.
/// </summary>
internal sealed class ListFunction : ResolverBase4
{
    private static Registry2<CssValue3> _keywords;

    static ListFunction()
    {
        _keywords = new Registry2<CssValue3>();
        _keywords.Add(StringDecoder2.GetString(1580674877), ValueCatalog.Palette.ListKeyword);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376452);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.List;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[1]
        {
            ValueCatalog.Palette.ListInitial
        });
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return _keywords;
    }

    /// <summary>
    /// The chain is walked with Floor, and each token is computed on its own by the base class.
    /// Three tokens therefore give a three-item list, and a null property gives an empty list.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement property, StyleEngine engine)
    {
        CssValueList value = new CssValueList();
        for (; property != null; property = property.Floor())
        {
            value.AddItem(base.ComputeValue(property, engine));
        }

        return value;
    }
}
