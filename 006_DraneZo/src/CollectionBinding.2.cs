/*
 * Binds the collection type uyt to the binding layer. It exposes a read-only length and two item
 * lookups, one by integer position and one by name. Each lookup returns null when the collection
 * yields no node. ApplyValue also attaches an adapter from the BindingService to each value it
 * applies.
 */
using System;

internal sealed class CollectionBinding : BindingBase<uyt>
{
    public override string TagName()
    {
        return StringTable.xmn(-74625138);
    }

    protected override void BuildAttributes(BindingContext<uyt>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74904665), ValueKind.ReadOnly, GetLength, null);
        builder.fazg(StringTable.xmn(-74943739), (uyt collection, BindingValue[] args) =>
        {
            // Convert.ChangeType accepts numbers or numeric strings, so 2.5 becomes 2 (Convert
            // rounds to even) and "3" becomes 3; an empty args array throws
            // IndexOutOfRangeException.
            var comp = (int)Convert.ChangeType(args[0].abcg(), typeof(int));
            DomNode2 node = collection[comp];
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        });

        builder.fazg(StringTable.xmn(-74625101), GetItemByName);
    }

    private BindingValue GetLength(uyt collection)
    {
        return fazb(collection.Length);
    }
    private BindingValue GetItemByName(uyt collection, BindingValue[] args)
    {
        // The direct cast needs args[0].abcg() to return a string or null; any other type throws
        // InvalidCastException before aciw runs.
        var comp = (string)args[0].abcg();
        DomNode2 node = collection.aciw(comp);
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetItemAt(uyt collection, BindingValue[] args)
    {
        var comp = (int)Convert.ChangeType(args[0].abcg(), typeof(int));
        DomNode2 node = collection[comp];
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    protected override void ApplyValue(BindingValue value)
    {
        base.ApplyValue(value);
        // The base behaviour runs first, and then value.ddww receives the adapter that the
        // BindingService returns for uyt and BindingAdapter.
        value.ddww(bybm().ajkd<BindingService>().beoe<uyt, BindingAdapter>());
    }
}
