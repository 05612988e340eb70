/// <summary>
/// Exposes a key-value store through the IStorage contract, forwarding reads and writes to that
/// store. SetItem, RemoveItem and Clear each dispatch an event with the same decoded name to the
/// host after the store changes. With a null host the change still happens but no event is sent.
/// Length reports the store's GetVersion value.
/// </summary>
internal sealed class StoreWrapper : ObservableModel, IStorage {
    private IKeyValueStore store;
    private IWindowHost2 host;
    internal StoreWrapper(IWindowHost2 host, IKeyValueStore store) {
        this.host = host;
        this.store = store;
    }
    public override System.Type GetContractType() {
        return typeof(IStorage);
    }
    public long Length {
        get {
            return store.GetVersion();
        }
    }
    public string Key(long index) {
        return store.GetNameAt(index);
    }
    public string GetItem(string key) {
        return store.Lookup(key);
    }
    public void SetItem(string key, string value) {
        store.Store(key, value);
        if (host != null) {
            host.DispatchEvent(new DomEvent(StringDecoder2.GetString(1580459271)));
        }
    }
    public void RemoveItem(string key) {
        store.Remove(key);
        if (host != null) {
            host.DispatchEvent(new DomEvent(StringDecoder2.GetString(1580459271)));
        }
    }
    public void Clear() {
        store.Clear();
        if (host != null) {
            host.DispatchEvent(new DomEvent(StringDecoder2.GetString(1580459271)));
        }
    }
}
