internal sealed partial class SettingCatalog : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
    public sealed partial class SettingKind : AttributedEntry {
        /// <summary>
        /// Four shared setting kinds, ModeOne to ModeFour, each built from its own resolver id when
        /// the type initializes. The fields are readonly, so every reader sees these same four
        /// instances.
        /// </summary>
        public static readonly SettingCatalog.SettingKind ModeOne = new SettingCatalog.SettingKind(StringResolver.Get(-1442173413));
        public static readonly SettingCatalog.SettingKind ModeTwo = new SettingCatalog.SettingKind(StringResolver.Get(-1442173402));
        public static readonly SettingCatalog.SettingKind ModeThree = new SettingCatalog.SettingKind(StringResolver.Get(-1442482835));
        public static readonly SettingCatalog.SettingKind ModeFour = new SettingCatalog.SettingKind(StringResolver.Get(-1442482874));
    }
}
