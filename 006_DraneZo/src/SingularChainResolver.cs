/// <summary>
/// Computes a value list by calling the base resolver repeatedly and collecting each result,
/// stepping the measurement with Floor until it becomes null. It takes one step for a single value
/// and one step per item when the result is itself a list. At most one single value and one list
/// are allowed; a second of either throws an error built from its CSS text. For example, a single
/// value followed by a two-item list takes three Floor steps. The initial value is a one-item list
/// holding the palette's afnf entry, which is also registered under a fixed key.
/// </summary>
internal sealed class SingularChainResolver : LookupResolverBase
{
    private static readonly Registry2<CssValue3> parents;

    static SingularChainResolver()
    {
        parents = new Registry2<CssValue3>();
        parents.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
    }

    public override bool __n9d64a99af659c8417d6daca9() => false;

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424() => parents;

    public override CssValue3 GetInitialValue()
    {
        CssValueList list = new CssValueList();
        list.AddItem(ValueCatalog.Palette.afnf);
        return list;
    }

    public override string GetKeyName() => StringDecoder2.GetString(1580377944);

    public override ValueKind2 GetValueType() => ValueKind2.ValueList;

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        CssValueList result = new CssValueList();
        bool singleSeen = false;
        bool listSeen = false;
        do
        {
            CssValue3 value = base.ComputeValue(measurement, engine);
            result.AddItem(value);
            CssValueList list = value as CssValueList;
            if ((CssValue3)list != null)
            {
                if (listSeen)
                {
                    throw PropertyHandlerBase.CreateFromToken(list.CSSText);
                }

                listSeen = true;
                for (int i = 0; i < list.Length; i++)
                {
                    measurement = measurement.Floor();
                }
            }
            else
            {
                if (singleSeen)
                {
                    throw PropertyHandlerBase.CreateFromToken(value.CSSText);
                }

                singleSeen = true;
                measurement = measurement.Floor();
            }
        }
        while (measurement != null);

        return result;
    }
}
