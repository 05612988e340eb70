/// <summary>
/// Fills gglo with one EntryWrapper per Source.dzlo() item, at the same index. Any item that is
/// null or not an Entry throws a BuildException formatted with Source.dzll(), leaving later slots
/// unfilled.
/// </summary>
internal sealed class EntryListBuilder : EntryBuilderBase {
    protected override void BuildEntries() {
        gglo = new ITokenReader[Source.dzlo().Count];
        for (int i = 0; i < Source.dzlo().Count; i++) {
            Entry entry = Source.dzlo()[i] as Entry;
            if (entry == null) {
                throw new BuildException(string.Format(StringTable2.GetString2(-1499503624), Source.dzll()));
            }

            gglo[i] = new EntryWrapper(entry, Source);
        }
    }
}
