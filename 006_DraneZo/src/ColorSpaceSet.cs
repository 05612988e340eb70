internal sealed partial class ColorSpaceSet : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    public sealed partial class ColorSpaceVariant : XmlElementRule
    {
        /// <summary>
        /// Built once during type initialization from a string-table entry; Alternate below follows
        /// the same pattern with its own key.
        /// </summary>
        public static ColorSpaceSet.ColorSpaceVariant Standard = new ColorSpaceSet.ColorSpaceVariant(StringTable5.Lookup(-844215557));

        public static ColorSpaceSet.ColorSpaceVariant Alternate = new ColorSpaceSet.ColorSpaceVariant(StringTable5.Lookup(-844215662));
    }
}
