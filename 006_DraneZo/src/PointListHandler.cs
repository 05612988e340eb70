/*
 * Exposes a PointList to script, registering the same member name ids as the shape and string list
 * bindings. Items are passed in as ValueTarget but come back as DomNode2, which is wrapped through
 * ValueConverter with this handler's context. A null result stays null. Methods read their
 * arguments by position, and index arguments are converted to ulong before the list sees them.
 */
using System;

internal sealed class PointListHandler : BindingBase<PointList>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74638401);
    }

    protected override void RegisterElementProperties(BindingContext<PointList>.PropertyBuilder builder)
    {
        // Passing null as the setter, together with ValueKind.ReadOnly, leaves both counts
        // readable but not assignable from script.
        builder.AddProperty(StringTable.Get(-74904665), ValueKind.ReadOnly, this.GetLength, null);
        builder.AddProperty(StringTable.Get(-74618984), ValueKind.ReadOnly, GetNumberOfItems, null);
        builder.AddMethod(StringTable.Get(-74893327), Clear);
        builder.AddMethod(StringTable.Get(-74618996), Initialize);
        builder.AddMethod(StringTable.Get(-74618947), GetItem);
        builder.AddMethod(StringTable.Get(-74618961), (PointList list, BindingValue[] args) => {
            // A non-ValueTarget argument fails this cast. Null is passed through to the list
            // unchanged.
            ValueTarget newItem = (ValueTarget)args[0].GetValue();
            // Here and in ReplaceItem the item comes first and the index second. GetItem and
            // RemoveItem read the index from the first argument instead.
            ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
            DomNode2 result = list.InsertItemBefore(newItem, idx);
            return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
        });
        builder.AddMethod(StringTable.Get(-74618922), ReplaceItem);
        builder.AddMethod(StringTable.Get(-74618940), RemoveItem);
        builder.AddMethod(StringTable.Get(-74618891), AppendItem);
    }

    private BindingValue GetLength(PointList list)
    {
        return this.ToValue((object)list.Length);
    }

    private BindingValue GetNumberOfItems(PointList list)
    {
        return this.ToValue((object)list.NumberOfItems);
    }

    private void Clear(PointList list, BindingValue[] args)
    {
        list.Clear();
    }

    private BindingValue Initialize(PointList list, BindingValue[] args)
    {
        ValueTarget item = (ValueTarget)args[0].GetValue();
        // Initialize takes a single item and, like the other methods, either wraps its DomNode2
        // result or returns null.
        DomNode2 result = list.Initialize(item);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetItem(PointList list, BindingValue[] args)
    {
        // Convert.ChangeType rounds a fractional index half to even, so 2.5 gives 2 and 2.6 gives
        // 3. Negatives throw OverflowException, and null throws InvalidCastException.
        ulong idx = (ulong)Convert.ChangeType(args[0].GetValue(), typeof(ulong));
        DomNode2 result = list.GetItem(idx);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue InsertItemBefore(PointList list, BindingValue[] args)
    {
        ValueTarget item = (ValueTarget)args[0].GetValue();
        ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
        DomNode2 result = list.InsertItemBefore(item, idx);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue ReplaceItem(PointList list, BindingValue[] args)
    {
        ValueTarget newItem = (ValueTarget)args[0].GetValue();
        ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
        DomNode2 result = list.ReplaceItem(newItem, idx);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue RemoveItem(PointList list, BindingValue[] args)
    {
        ulong idx = (ulong)Convert.ChangeType(args[0].GetValue(), typeof(ulong));
        DomNode2 result = list.RemoveItem(idx);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue AppendItem(PointList list, BindingValue[] args)
    {
        ValueTarget newItem = (ValueTarget)args[0].GetValue();
        // AppendItem takes no index, so only the first argument is read and any extra arguments
        // are ignored.
        DomNode2 result = list.AppendItem(newItem);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }
}
