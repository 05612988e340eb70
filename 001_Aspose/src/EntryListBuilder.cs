/// <summary>
/// Collects StyleSetEntry items in insertion order and hands them to a new StyleSetCollection.
/// </summary>
internal sealed class EntryListBuilder {
    private readonly System.Collections.Generic.List<TaggedPayload2> entries = new System.Collections.Generic.List<TaggedPayload2>();

    public EntryListBuilder() {}

    public void AddEntry(StyleSetEntry.eei kind, byte[] data) {
        if (data == null) {
            throw new System.ArgumentException(StringTable.xjd(-301792632), StringTable.xjd(-301792536));
        }
        entries.Add(new StyleSetEntry(kind, data));
    }

    /// <summary>
    /// ToArray copies the list, so Build can be called again and later AddEntry calls leave earlier
    /// results unchanged.
    /// </summary>
    public StyleSetCollection Build() {
        return new StyleSetCollection(entries.ToArray());
    }
}
