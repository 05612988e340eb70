/// <summary>
/// Adds metadata entries to a container: WriteEntry gets the evaluator at index from
/// FunctionLibrary and returns with no change unless it is a MetadataProvider.MetadataEntry.
/// Otherwise it names that evaluator and adds the entry it creates.
/// </summary>
internal sealed class MetadataWriter : FunctionRegistry {
    internal sealed class EntryWriter : FunctionRegistry.ParameterizedFunction {
        private void WriteEntry(EntryContainer container, int index, DisplayInfo display, FunctionLibrary library, string name) {
            ArgumentEvaluator evaluator = FunctionLibrary.GetEvaluator(index);
            MetadataProvider.MetadataEntry entry = (object)evaluator as MetadataProvider.MetadataEntry;
            if (entry == null) {
                return;
            }
            entry.SetName(name);
            container.GetEntries().Add(entry.CreateEntry(display, name, library));
        }
    }
}
