internal abstract partial class StatusBase : EntityBase {
    public sealed partial class StatusCode : AttributedEntry {
        /// <summary>
        /// Five shared status codes, nested in the abstract StatusBase, each built from its own
        /// resolver id in declaration order.
        /// </summary>
        public static StatusBase.StatusCode Pending = new StatusBase.StatusCode(StringResolver.Get(-1442508048));
        public static StatusBase.StatusCode Active = new StatusBase.StatusCode(StringResolver.Get(-1442508057));
        /// <summary>
        /// Suspended passes the same resolver id as the Unset kinds in the mode, signal and toggle
        /// catalogs.
        /// </summary>
        public static StatusBase.StatusCode Suspended = new StatusBase.StatusCode(StringResolver.Get(-1442502631));
        public static StatusBase.StatusCode Completed = new StatusBase.StatusCode(StringResolver.Get(-1442508072));
        public static StatusBase.StatusCode Failed = new StatusBase.StatusCode(StringResolver.Get(-1442508084));
    }
}
