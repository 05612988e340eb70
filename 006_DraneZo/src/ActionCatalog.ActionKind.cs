internal sealed partial class ActionCatalog : ActionBase, IKindProvider, IDescribed, IIdentified
{
    public sealed partial class ActionKind
    {
        #region Fields
        private ILabel label;
        /// <summary>
        /// Each shared instance wraps a position string that differs from its field name (Ok holds
        /// "Top"), so match on the instance, not on the name.
        /// </summary>
        public readonly static ActionCatalog.ActionKind Ok = new ActionCatalog.ActionKind("Top");
        public readonly static ActionCatalog.ActionKind Cancel = new ActionCatalog.ActionKind("Center");
        public readonly static ActionCatalog.ActionKind Retry = new ActionCatalog.ActionKind("Bottom");
        #endregion
    }
}
