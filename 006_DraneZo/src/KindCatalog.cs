internal sealed partial class KindCatalog : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    public sealed partial class Kind : XmlElementRule
    {
        /// <summary>
        /// Shared Kind instance, created once when the type initializes and named by a string-table
        /// entry.
        /// </summary>
        public static KindCatalog.Kind Default = new KindCatalog.Kind(StringTable5.Lookup(-844211675));

        /// <summary>
        /// A second shared instance, built the same way from a different entry.
        /// </summary>
        public static KindCatalog.Kind Fallback = new KindCatalog.Kind(StringTable5.Lookup(-844219110));
    }
}
