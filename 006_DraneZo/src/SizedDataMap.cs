/*
 * Exposes the width, height and data of a sized-data element as read-only script properties, and
 * gives no namespace. Width and height are wrapped on every read, while data is wrapped once and
 * kept on the element.
 */
using System.Collections.Generic;

internal sealed class SizedDataMap : StylePropertyGroupBase<SizedDataElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990677519);
    }

    protected override void DefineProperties(PropertyCollectionBase<SizedDataElement>.PropertyRegistrar a)
    {
        a.AddProperty(ResourceStrings.GetString(990438813), ValueKind.ReadOnly, GetWidth, null);
        a.AddProperty(ResourceStrings.GetString(990439405), ValueKind.ReadOnly, GetHeight, null);
        a.AddProperty(ResourceStrings.GetString(990439798), ValueKind.ReadOnly, GetData, null);
    }

    private CssValue GetWidth(SizedDataElement a)
    {
        return WrapValue(a.Width);
    }

    private CssValue GetHeight(SizedDataElement a)
    {
        return WrapValue(a.Height);
    }

    private CssValue GetData(SizedDataElement a)
    {
        // The per-element cache dictionary is created on the first data read and is keyed by the
        // property's resource name, so later reads return that first CssValue even if a.Data has
        // changed since.
        if (a.GetValueCache() == null)
        {
            a.SetValueCache(new Dictionary<string, CssValue>());
        }
        if (a.GetValueCache().ContainsKey(ResourceStrings.GetString(990439798)))
        {
            return a.GetValueCache()[ResourceStrings.GetString(990439798)];
        }
        // WrapValue must yield a DataValue here, because the cast on the next line throws for any
        // other type; SetSource then keeps the raw data with the wrapper.
        var result = WrapValue(a.Data);
        ((DataValue)(object)result).SetSource(a.Data);
        a.GetValueCache().Add(ResourceStrings.GetString(990439798), result);
        return result;
    }
}
