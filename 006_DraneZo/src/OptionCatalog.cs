internal sealed partial class OptionCatalog : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    public sealed partial class OptionCategory : XmlElementRule
    {
        /// <summary>
        /// Static fields initialise in textual order, so Default is built before Secondary. Default
        /// gets its rules from CreateDefault, while Secondary is built directly with its flag set
        /// to true.
        /// </summary>
        public static OptionCategory Default = CreateDefault();
        public static OptionCategory Secondary = new OptionCategory(StringTable5.Lookup(-844215852), true);

        private static OptionCategory CreateDefault()
        {
            OptionCategory category = new OptionCategory(StringTable5.Lookup(-844215818), false);
            // Two NodeGroup rules are added, each pairing a name with one XmlElementItem. This
            // happens before Seal, so the shared Default is complete once it is sealed.
            category.AddRules(new FilterRule[]
            {
                new NodeGroup(StringTable5.Lookup(-844215936), new XmlElementItem(StringTable5.Lookup(-844215893))),
                new NodeGroup(StringTable5.Lookup(-844215726), new XmlElementItem(StringTable5.Lookup(-844215688)))
            });
            category.Seal();
            return category;
        }
    }
}
