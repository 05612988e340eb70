internal sealed partial class FilterCatalog : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
    public sealed partial class FilterKind : AttributedEntry {
        /// <summary>
        /// Two shared filter kinds, each built from its own resolver id when the type initializes.
        /// </summary>
        public static FilterCatalog.FilterKind Include = new FilterCatalog.FilterKind(StringResolver.Get(-1442512169));
        public static FilterCatalog.FilterKind Exclude = new FilterCatalog.FilterKind(StringResolver.Get(-1442512187));
    }
}
