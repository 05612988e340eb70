internal sealed partial class EntryCatalog : ElementBase, IDescribable, IAnnotatable, IMarkable, IMetadataHolder, IBuildable {
    public sealed partial class EntryDescriptor : EnumerationBase {
        /// <summary>
        /// Entry1 and Entry2 go through CreateWithDefaults, so each carries the two named
        /// annotations and is frozen. EmptyEntry gets no annotations; it is frozen directly and the
        /// result of Freeze is cast back to EntryDescriptor.
        /// </summary>
        public static EntryCatalog.EntryDescriptor Entry1 = EntryDescriptor.CreateWithDefaults(StringTable.Get(-530990320));
        public static EntryCatalog.EntryDescriptor Entry2 = EntryDescriptor.CreateWithDefaults(StringTable.Get(-530990306));
        public static EntryCatalog.EntryDescriptor EmptyEntry = (EntryCatalog.EntryDescriptor)new EntryCatalog.EntryDescriptor(StringTable.Get(-530983656)).Freeze();
        private static EntryCatalog.EntryDescriptor CreateWithDefaults(string name) {
            EntryCatalog.EntryDescriptor descriptor = new EntryCatalog.EntryDescriptor(name);
            // The two name/value annotations are attached while the descriptor is still unfrozen.
            // Freeze is called only after both are in place, and then the same instance is
            // returned.
            descriptor.AddAnnotations(new Annotation[]
            {
                    new NamedValue(StringTable.Get(-530990323), new StringValue(StringTable.Get(-530990099))),
                    new NamedValue(StringTable.Get(-530990159), new StringValue(StringTable.Get(-530990186)))
            });
            descriptor.Freeze();
            EntryCatalog.EntryDescriptor result;
            result = descriptor;
            return result;
        }
    }
}
