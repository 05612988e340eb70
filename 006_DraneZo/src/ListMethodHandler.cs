/*
 * Exposes a StringList to script, registering the same member name ids as the shape and point list
 * bindings: two read-only counts and seven methods. Unlike those bindings, items are plain
 * strings, so results go straight through ToValue with no wrapping or null check. Arguments are
 * read by position, and where both appear the item comes before the index.
 */
using System;

internal sealed class ListMethodHandler : BindingBase<StringList>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74642512);
    }

    protected override void RegisterElementProperties(BindingContext<StringList>.PropertyBuilder builder)
    {
        // Length and NumberOfItems are read from the list on each access, so they reflect edits
        // made by the methods below.
        builder.AddProperty(StringTable.Get(-74904665), ValueKind.ReadOnly, this.GetLength, null);
        builder.AddProperty(StringTable.Get(-74618984), ValueKind.ReadOnly, GetNumberOfItems, null);
        builder.AddMethod(StringTable.Get(-74893327), Clear);
        builder.AddMethod(StringTable.Get(-74618996), Initialize);
        builder.AddMethod(StringTable.Get(-74618947), GetItem);
        builder.AddMethod(StringTable.Get(-74618961), (StringList list, BindingValue[] args) => {
            // A non-string argument fails this cast with InvalidCastException. Null is let through
            // and handed to the list as is.
            string item = (string)args[0].GetValue();
            // Index conversion rounds half to even and rejects negatives: 1.5 becomes 2, 0.5
            // becomes 0, and -1 throws OverflowException.
            ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
            string str = list.InsertItemBefore(item, idx);
            return this.ToValue(str);
        });
        builder.AddMethod(StringTable.Get(-74618922), ReplaceItem);
        builder.AddMethod(StringTable.Get(-74618940), RemoveItem);
        builder.AddMethod(StringTable.Get(-74618891), AppendItem);
    }

    private BindingValue GetLength(StringList list)
    {
        return this.ToValue((object)list.Length);
    }

    private BindingValue GetNumberOfItems(StringList list)
    {
        return this.ToValue((object)list.NumberOfItems);
    }

    /// <summary>
    /// Clear is bound with no return value, unlike the other methods registered here.
    /// </summary>
    private void Clear(StringList list, BindingValue[] args)
    {
        list.Clear();
    }

    private BindingValue Initialize(StringList list, BindingValue[] args)
    {
        string item = (string)args[0].GetValue();
        string str = list.Initialize(item);
        return this.ToValue(str);
    }

    private BindingValue GetItem(StringList list, BindingValue[] args)
    {
        ulong idx = (ulong)Convert.ChangeType(args[0].GetValue(), typeof(ulong));
        // Whatever the list returns, including null, is passed to ToValue unchanged.
        string str = list.GetItem(idx);
        return this.ToValue(str);
    }

    private BindingValue InsertItemBefore(StringList list, BindingValue[] args)
    {
        string item = (string)args[0].GetValue();
        ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
        string str = list.InsertItemBefore(item, idx);
        return this.ToValue(str);
    }

    private BindingValue ReplaceItem(StringList list, BindingValue[] args)
    {
        string newItem = (string)args[0].GetValue();
        ulong idx = (ulong)Convert.ChangeType(args[1].GetValue(), typeof(ulong));
        string str = list.ReplaceItem(newItem, idx);
        return this.ToValue(str);
    }

    private BindingValue RemoveItem(StringList list, BindingValue[] args)
    {
        ulong idx = (ulong)Convert.ChangeType(args[0].GetValue(), typeof(ulong));
        string str = list.RemoveItem(idx);
        return this.ToValue(str);
    }

    private BindingValue AppendItem(StringList list, BindingValue[] args)
    {
        string newItem = (string)args[0].GetValue();
        string str = list.AppendItem(newItem);
        return this.ToValue(str);
    }
}
