internal sealed partial class SettingsCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2
{
    public sealed partial class CatalogItem : CodeEnumBase
    {
        /// <summary>
        /// Four fixed items, each built from one looked-up string during class initialization, in
        /// the order written.
        /// </summary>
        public static SettingsCatalog.CatalogItem FirstOption = new SettingsCatalog.CatalogItem(ResourceLookup.etmo(487776677));
        public static SettingsCatalog.CatalogItem SecondOption = new SettingsCatalog.CatalogItem(ResourceLookup.etmo(487776600));
        public static SettingsCatalog.CatalogItem ThirdOption = new SettingsCatalog.CatalogItem(ResourceLookup.etmo(487779730));
        /// <summary>
        /// Initialized last of the four, after ThirdOption.
        /// </summary>
        public static SettingsCatalog.CatalogItem FourthOption = new SettingsCatalog.CatalogItem(ResourceLookup.etmo(487776589));
    }
}
