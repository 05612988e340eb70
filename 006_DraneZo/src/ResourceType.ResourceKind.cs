internal sealed partial class ResourceType : ElementBase, IDescribable, IAnnotatable, IMarkable, IMetadataHolder, IBuildable {
    public sealed partial class ResourceKind : EnumerationBase {
        /// <summary>
        /// Three kinds are named through StringTable at type initialization. EmptyResource uses the
        /// same key as EntryCatalog's EmptyEntry, FlagSet's EmptyFlag and ErrorKind's KindDelta.
        /// </summary>
        public static ResourceType.ResourceKind PrimaryResource = new ResourceType.ResourceKind(StringTable.Get(-530989460));
        public static ResourceType.ResourceKind SecondaryResource = new ResourceType.ResourceKind(StringTable.Get(-530989497));
        public static ResourceType.ResourceKind EmptyResource = new ResourceType.ResourceKind(StringTable.Get(-530983656));
    }
}
