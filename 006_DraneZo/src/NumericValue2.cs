/// <summary>
/// Wraps a mutable int. It supplies no BuildEntries items and a single link entry that pairs a
/// fixed key with the value's decimal text, which is also its id.
/// </summary>
internal sealed class NumericValue2 : IResources, IIdentified2 {
    private int value;
    internal NumericValue2(int value) {
        this.value = value;
    }
    public int Value() {
        return value;
    }
    public void SetValue(int newValue) {
        value = newValue;
    }
    public ItemDescriptor2[] BuildEntries() {
        return new ItemDescriptor2[0];
    }
    public ItemDescriptor4[] BuildLinkEntries() {
        ItemDescriptor4[] entries = new ItemDescriptor4[1];
        entries[0] = new ItemDescriptor4(StringDecoder2.GetString(1580719538), value.ToString());
        return entries;
    }
    public string GetId() {
        return value.ToString();
    }
}
