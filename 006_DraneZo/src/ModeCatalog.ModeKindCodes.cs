internal sealed partial class ModeCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified
{
    public sealed partial class ModeKind : CodeEnumBase
    {
        #region Fields
        /// <summary>
        /// Field order does not follow code order: Primary holds A2 and Secondary holds A1, so
        /// compare instances rather than reading the codes.
        /// </summary>
        public readonly static ModeCatalog.ModeKind Primary = new ModeKind("A2");
        public readonly static ModeCatalog.ModeKind Secondary = new ModeKind("A1");
        public readonly static ModeCatalog.ModeKind Tertiary = new ModeKind("Time1_x");
        #endregion
    }
}
