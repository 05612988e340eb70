internal sealed partial class ModeCatalog : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
    public sealed partial class ModeKind : AttributedEntry {
        /// <summary>
        /// Two shared mode kinds. Unset passes the same resolver id as the Unset kinds in
        /// SignalCatalog and ToggleCatalog.
        /// </summary>
        public static ModeCatalog.ModeKind Strict = new ModeCatalog.ModeKind(StringResolver.Get(-1442482916));
        public static ModeCatalog.ModeKind Unset = new ModeCatalog.ModeKind(StringResolver.Get(-1442502631));
    }
}
