/*
 * Exposes a ShapeList to script as a bound type: two read-only count properties and a set of
 * list-editing methods are registered on a builder, and each method reads its arguments from a
 * BindingValue array by position. Items go in as Shape2 and come back as DomNode2, which is
 * wrapped through ValueConverter with this handler's context. A null result is returned as null
 * rather than wrapped. Index arguments are converted to ulong before they reach the list.
 */
using System;

internal sealed class CollectionHandler : BindingBase<ShapeList>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74639888);
    }

    protected override void RegisterElementProperties(BindingContext<ShapeList>.PropertyBuilder builder)
    {
        // Both count properties pass null as the setter and are marked ValueKind.ReadOnly, so
        // script can read them but has no way to assign them.
        builder.AddProperty(StringTable.Get(-74904665), ValueKind.ReadOnly, this.GetLength, null);
        builder.AddProperty(StringTable.Get(-74618984), ValueKind.ReadOnly, GetNumberOfItems, null);
        builder.AddMethod(StringTable.Get(-74893327), Clear);
        builder.AddMethod(StringTable.Get(-74618996), Initialize);
        builder.AddMethod(StringTable.Get(-74618947), GetItem);
        // Insertion is bound through this lambda. It takes the item first and the index second,
        // the same order ReplaceItem uses.
        builder.AddMethod(StringTable.Get(-74618961), (ShapeList list, BindingValue[] args) => {
            Shape2 newItem = (Shape2)args[0].GetValue();
            ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
            DomNode2 result = list.InsertItemBefore(newItem, idx);
            return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
        });
        builder.AddMethod(StringTable.Get(-74618922), ReplaceItem);
        builder.AddMethod(StringTable.Get(-74618940), RemoveItem);
        builder.AddMethod(StringTable.Get(-74618891), AppendItem);
    }

    private BindingValue GetLength(ShapeList list)
    {
        return this.ToValue((object)list.Length);
    }

    private BindingValue GetNumberOfItems(ShapeList list)
    {
        return this.ToValue((object)list.NumberOfItems);
    }

    private void Clear(ShapeList list, BindingValue[] args)
    {
        list.Clear();
    }

    private BindingValue Initialize(ShapeList list, BindingValue[] args)
    {
        // A missing first argument throws IndexOutOfRangeException, and a value that is not a
        // Shape2 fails the cast. Null passes through the cast unchanged and is handed to the list.
        Shape2 item = (Shape2)args[0].GetValue();
        DomNode2 result = list.Initialize(item);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetItem(ShapeList list, BindingValue[] args)
    {
        // Convert.ChangeType to ulong rounds fractional numbers half to even, so 2.5 selects index
        // 2 and 3.5 selects index 4. Negative values throw OverflowException, and null throws
        // InvalidCastException.
        ulong idx = (ulong)Convert.ChangeType(args[0].GetValue(), typeof(ulong));
        DomNode2 result = list.GetItem(idx);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue InsertItemBefore(ShapeList list, BindingValue[] args)
    {
        Shape2 item = (Shape2)args[0].GetValue();
        ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
        DomNode2 result = list.InsertItemBefore(item, idx);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue ReplaceItem(ShapeList list, BindingValue[] args)
    {
        Shape2 newItem = (Shape2)args[0].GetValue();
        ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
        DomNode2 result = list.ReplaceItem(newItem, idx);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue RemoveItem(ShapeList list, BindingValue[] args)
    {
        ulong idx = (ulong)Convert.ChangeType(args[0].GetValue(), typeof(ulong));
        DomNode2 result = list.RemoveItem(idx);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue AppendItem(ShapeList list, BindingValue[] args)
    {
        Shape2 newItem = (Shape2)args[0].GetValue();
        DomNode2 result = list.AppendItem(newItem);
        return result != null ? ValueConverter.Wrap(result, this.GetContext()).ToBindingValue() : null;
    }
}
