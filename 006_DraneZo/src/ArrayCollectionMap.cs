/// <summary>
/// Exposes an rdk collection to scripts under the key from StringTable entry -880900721.
/// RegisterColumns pairs each script-visible name with a private handler: two property getters that
/// box a count through cxub, one reset action and six lookups. Every lookup takes the same path: it
/// unwraps its arguments with zoz, casts the item to eqi or converts the index to ulong, and calls
/// the matching rdk method. A found ElementReference is wrapped with ValueConverter.dygb(result,
/// ckio()).dyfz(), and null is returned when the collection returns null.
/// </summary>
internal sealed class ArrayCollectionMap : ElementBinding<rdk> {
    public ArrayCollectionMap(BindingContext context) : base(context) {
    }
    public override string GetKey() {
        return StringTable.zlf(-880900721);
    }
    protected override void RegisterColumns(AttributeRegistry<rdk>.Builder builder) {
        // The setter delegate is null, so only a getter is supplied for this property and for the
        // next one.
        builder.cxuh(StringTable.zlf(-881156714), MemberKind.Property, new System.Func<rdk, ScriptValue2>(GetLength), (System.Action<rdk, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880871657), MemberKind.Property, new System.Func<rdk, ScriptValue2>(GetNumberOfItems), (System.Action<rdk, ScriptValue2>)null);
        // ResetItems is an Action, so this entry returns no value; its arguments are ignored and
        // only aixy() is called.
        builder.cxug(StringTable.zlf(-881155516), new System.Action<rdk, ScriptValue2[]>(ResetItems));
        builder.cxug(StringTable.zlf(-880871429), new System.Func<rdk, ScriptValue2[], ScriptValue2>(LookupItem));
        builder.cxug(StringTable.zlf(-880871478), new System.Func<rdk, ScriptValue2[], ScriptValue2>(LookupIndex));
        builder.cxug(StringTable.zlf(-880871464), new System.Func<rdk, ScriptValue2[], ScriptValue2>(LookupItemAtIndex));
        builder.cxug(StringTable.zlf(-880871519), new System.Func<rdk, ScriptValue2[], ScriptValue2>(LookupItemNearIndex));
        builder.cxug(StringTable.zlf(-880871501), new System.Func<rdk, ScriptValue2[], ScriptValue2>(LookupIndexSecondary));
        builder.cxug(StringTable.zlf(-880871550), new System.Func<rdk, ScriptValue2[], ScriptValue2>(LookupItemSecondary));
    }
    private ScriptValue2 GetLength(rdk collection) {
        return cxub((object)collection.Length);
    }
    private ScriptValue2 GetNumberOfItems(rdk collection) {
        return cxub((object)collection.NumberOfItems);
    }
    private void ResetItems(rdk collection, ScriptValue2[] args) {
        collection.aixy();
    }
    private ScriptValue2 LookupItem(rdk collection, ScriptValue2[] args) {
        // Arguments are read by position with no length check, so a call with no arguments throws
        // IndexOutOfRangeException here. A value that is not an eqi fails the cast.
        eqi item = (eqi)args[0].zoz();
        ElementReference result = collection.aixz(item);
        // A null from the collection passes through as null instead of being wrapped.
        if (result == null) {
            return null;
        }
        return ValueConverter.dygb(result, ckio()).dyfz();
    }
    private ScriptValue2 LookupIndex(rdk collection, ScriptValue2[] args) {
        // Convert.ChangeType accepts any IConvertible value. A double 2.6 rounds to 3, a negative
        // number throws OverflowException, and a null argument throws InvalidCastException.
        ulong index = (ulong)System.Convert.ChangeType(args[0].zoz(), typeof(ulong));
        ElementReference result = collection.aiya(index);
        if (result == null) {
            return null;
        }
        return ValueConverter.dygb(result, ckio()).dyfz();
    }
    private ScriptValue2 LookupItemAtIndex(rdk collection, ScriptValue2[] args) {
        eqi item = (eqi)args[0].zoz();
        // The index is the second argument, so the two-argument lookups need at least two values.
        ulong index = (ulong)System.Convert.ChangeType(args[1].zoz(), typeof(ulong));
        ElementReference result = collection.aiyb(item, index);
        if (result == null) {
            return null;
        }
        return ValueConverter.dygb(result, ckio()).dyfz();
    }
    private ScriptValue2 LookupItemNearIndex(rdk collection, ScriptValue2[] args) {
        eqi item = (eqi)args[0].zoz();
        ulong index = (ulong)System.Convert.ChangeType(args[1].zoz(), typeof(ulong));
        ElementReference result = collection.aiyc(item, index);
        if (result == null) {
            return null;
        }
        return ValueConverter.dygb(result, ckio()).dyfz();
    }
    private ScriptValue2 LookupIndexSecondary(rdk collection, ScriptValue2[] args) {
        ulong index = (ulong)System.Convert.ChangeType(args[0].zoz(), typeof(ulong));
        ElementReference result = collection.aiyd(index);
        if (result == null) {
            return null;
        }
        return ValueConverter.dygb(result, ckio()).dyfz();
    }
    private ScriptValue2 LookupItemSecondary(rdk collection, ScriptValue2[] args) {
        eqi item = (eqi)args[0].zoz();
        ElementReference result = collection.aiye(item);
        if (result == null) {
            return null;
        }
        return ValueConverter.dygb(result, ckio()).dyfz();
    }
}
