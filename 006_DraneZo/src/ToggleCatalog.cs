internal sealed partial class ToggleCatalog : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
    public sealed partial class ToggleKind : AttributedEntry {
        /// <summary>
        /// Three shared toggle kinds, each built from its own resolver id when the type
        /// initializes.
        /// </summary>
        public static ToggleCatalog.ToggleKind Enabled = new ToggleCatalog.ToggleKind(StringResolver.Get(-1442482707));
        public static ToggleCatalog.ToggleKind Disabled = new ToggleCatalog.ToggleKind(StringResolver.Get(-1442482746));
        /// <summary>
        /// Unset reuses the resolver id passed for the Unset kinds in ModeCatalog and
        /// SignalCatalog.
        /// </summary>
        public static ToggleCatalog.ToggleKind Unset = new ToggleCatalog.ToggleKind(StringResolver.Get(-1442502631));
    }
}
