internal sealed partial class SignalCatalog : EntityBase, IIdentifiable, Described, ISerializable {
    public sealed partial class SignalKind : AttributedEntry {
        /// <summary>
        /// Five shared readonly signal kinds, each constructed from a resolver id when the type
        /// initializes.
        /// </summary>
        public static readonly SignalCatalog.SignalKind Rising = new SignalCatalog.SignalKind(StringResolver.Get(-1442505254));
        public static readonly SignalCatalog.SignalKind Falling = new SignalCatalog.SignalKind(StringResolver.Get(-1442505422));
        public static readonly SignalCatalog.SignalKind High = new SignalCatalog.SignalKind(StringResolver.Get(-1442505451));
        public static readonly SignalCatalog.SignalKind Low = new SignalCatalog.SignalKind(StringResolver.Get(-1442505360));
        /// <summary>
        /// Unset passes the same resolver id as the Unset kinds in ModeCatalog and ToggleCatalog
        /// and as StatusBase's Suspended code.
        /// </summary>
        public static readonly SignalCatalog.SignalKind Unset = new SignalCatalog.SignalKind(StringResolver.Get(-1442502631));
    }
}
