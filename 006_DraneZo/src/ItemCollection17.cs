/// <summary>
/// A read-only view over a list of record collections, giving count, indexed access and an array
/// copy, alongside an owner table and a host counter map whose setters are private.
/// </summary>
internal sealed class ItemCollection17 : SizedElementBase {
    private System.Collections.Generic.List<RecordCollection<RecordItem>> items;
    private RangeTable4 owner;
    private CounterMap host;

    internal RangeTable4 Owner() {
        return owner;
    }

    private void SetOwner(RangeTable4 value) {
        owner = value;
    }

    internal CounterMap Host() {
        return host;
    }

    private void SetHost(CounterMap value) {
        host = value;
    }

    internal int Count() {
        return items.Count;
    }

    internal RecordCollection<RecordItem> this[int index] {
        get {
            return items[index];
        }
    }

    internal RecordCollection<RecordItem>[] ToArray() {
        // List.ToArray returns a new array, so changes to it do not affect the list.
        return items.ToArray();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKindName() {
        return StringDecoder2.GetString(1580480125);
    }
}
