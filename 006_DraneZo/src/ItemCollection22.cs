/*
 * Keeps a list of resource references and exposes it to a dynamic dispatch layer keyed by integer
 * ids. Register appends a ResourceReference5 built from a name, text, type and data. CreateRecords
 * walks that list and, for each item with a Font, builds a record map holding the concatenated
 * name and text, the bytes, a checksum from Crc32Calculator3 and the current time. GetFlags
 * answers the method ids with bindings, Invoke routes the same ids to the typed methods, and one
 * id reads or replaces Items.
 */
using System;

internal sealed class ItemCollection22 : DynamicMemberBase, IRegistry, IPropertyAccessor {
    public DynamicArray<object> Items;

    public ItemCollection22() {
        InitializeItems(this);
    }

    /// <summary>
    /// Called by the constructor so that Items is never null on a new instance; SetMember can
    /// replace the list later.
    /// </summary>
    protected static void InitializeItems(ItemCollection22 collection) {
        collection.Items = new DynamicArray<object>();
    }

    public DynamicArray<object> GetItems() {
        return Items;
    }

    public int GetCount() {
        return Items.Count;
    }

    public void Register(string name, string text, string type, ByteBuffer data) {
        Items.Add(ResourceReference5.Create(name, text, type, data));
    }

    public ResourceReference5 GetItem(int index) {
        return (ResourceReference5)Items[index];
    }

    /// <summary>
    /// Items with a null Font are left out, so the result can hold fewer records than GetCount
    /// reports.
    /// </summary>
    public ListenerRegistry<object> CreateRecords(bool flag) {
        ListenerRegistry<object> records = new ListenerRegistry<object>();
        int index = 0;
        DynamicArray<object> items = Items;
        while (index < items.Count) {
            ResourceReference5 item = (ResourceReference5)items[index];
            index++;
            if (item.Font != null) {
                records.Register(CreateRecord(StringOps.Concat(item.Name, item.Text), item.Font, flag));
            }
        }
        return records;
    }

    /// <summary>
    /// Pairs six ids with the data, checksum, name, timestamp, false and an empty child list, and
    /// two numeric ids with 0 and the byte length; for example, a 1024-byte buffer gives 1024.
    /// </summary>
    public object CreateRecord(string name, ByteBuffer data, bool flag) {
        int length = data.Length;
        DualTimeValue timestamp = new DualTimeValue(DateTime.Now);
        OptionalValue<int> checksum = new OptionalValue<int>(Crc32Calculator3.ComputeChecksum(data), true);
        ListenerRegistry<object> children = new ListenerRegistry<object>();
        return new DynamicObjectMap(new int[]{1113806378, 1280380019, 1648581351, 1715516585, 1742359681, 2135419177}, new object[]{data, checksum.ValueOrNull(), name, timestamp, false, children}, new int[]{197623819, 1704429917}, new double[]{0d, length});
    }

    /// <summary>
    /// The same id that GetFlags answers with Items, so reads and writes of the list meet here;
    /// other ids go to the base class.
    /// </summary>
    public override object SetMember(string name, int id, object value, bool option) {
        if (id == 1272526594) {
            Items = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
            return value;
        }
        return base.SetMember(name, id, value, option);
    }

    public override object GetFlags(string name, int id, bool option1, bool option2, bool option3) {
        switch (id) {
        case 4846113:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580571993), 4846113);
        case 5144726:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580572031), 5144726);
        case 649297530:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394159), 649297530);
        case 2124470333:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394115), 2124470333);
        case 708465753:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394168), 708465753);
        case 1220588378:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394057), 1220588378);
        case 1272526594:
            return Items;
        default:
            return base.GetFlags(name, id, option1, option2, option3);
        }
    }

    /// <summary>
    /// Register treats a missing third or fourth argument as null, so it takes two to four
    /// arguments; CreateRecord needs three and GetItem needs one.
    /// </summary>
    public override object Invoke(string name, int id, object[] args) {
        switch (id) {
        case 4846113:
            Register(StringOps.ToStringValue(args[0]), StringOps.ToStringValue(args[1]), StringOps.ToStringValue(args.Length > 2 ? args[2] : null), (ByteBuffer)(args.Length > 3 ? args[3] : null));
            return null;
        case 5144726:
            return GetItem(StringOps.ToInt32(args[0]));
        case 649297530:
            return CreateRecords(StringOps.ToBoolean(args[0]));
        case 708465753:
            return GetCount();
        case 1220588378:
            return GetItems();
        case 2124470333:
            return CreateRecord(StringOps.ToStringValue(args[0]), (ByteBuffer)args[1], StringOps.ToBoolean(args[2]));
        default:
            return base.Invoke(name, id, args);
        }
    }

    /// <summary>
    /// Adds this type's decoded name before the base class adds its own names.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names) {
        names.Add(StringDecoder2.GetString(1579394072));
        base.SetHandler(names);
    }
}
