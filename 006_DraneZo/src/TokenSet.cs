internal sealed partial class TokenSet : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    public sealed partial class TokenTable : XmlElementRule, TokenSet.ITokenTable, FilterBlock, IDescribable
    {
        /// <summary>
        /// Built once, when the type initializes, by CreateDefault.
        /// </summary>
        public static TokenSet.TokenTable Default = CreateDefault();

        /// <summary>
        /// Adds the rules to this table and returns the same instance, so it changes the receiver
        /// instead of making a copy.
        /// </summary>
        public TokenSet.TokenTable WithItems(TokenSet.TokenRule[] a)
        {
            // Array covariance lets the TokenRule[] pass as a FilterRule[] without copying.
            FilterRule[] rules = a;
            AddRules(rules);
            return this;
        }

        /// <summary>
        /// Builds a new table from this one through the constructor that takes a table.
        /// </summary>
        public TokenSet.TokenTable Copy()
        {
            TokenSet.TokenTable owner = this;
            return new TokenSet.TokenTable(owner);
        }

        private static TokenSet.TokenTable CreateDefault()
        {
            // Starts with no rules; the eight children below are added in a single AddRules call.
            TokenSet.TokenTable owner = new TokenSet.TokenTable(StringTable5.Lookup(-844211218), new TokenSet.TokenRule[0]);
            // The sixth group reuses the string-table key that names the table itself.
            FilterRule[] children = new FilterRule[]
            {
                new BlockElement2(StringTable5.Lookup(-844209988), new NodeCloner(StringTable5.Lookup(-844209837)), new IXmlNamed[0]),
                new NodeGroup(StringTable5.Lookup(-844213033), new XmlElementItem(StringTable5.Lookup(-844209832))),
                new NodeGroup(StringTable5.Lookup(-844213023), new XmlElementItem(StringTable5.Lookup(-844209915))),
                new NodeGroup(StringTable5.Lookup(-844209887), new XmlElementItem(StringTable5.Lookup(-844209859))),
                new NodeGroup(StringTable5.Lookup(-844209700), new XmlElementItem(StringTable5.Lookup(-844209687))),
                new NodeGroup(StringTable5.Lookup(-844211218), new XmlElementItem(StringTable5.Lookup(-844209771))),
                new NodeGroup(StringTable5.Lookup(-844211759), new XmlElementItem(StringTable5.Lookup(-844209739))),
                new NodeGroup(StringTable5.Lookup(-844209583), new XmlElementItem(StringTable5.Lookup(-844209567)))
            };
            owner.AddRules(children);
            // Sealed only after its rules are in place, because this instance is shared as
            // Default.
            owner.Seal();
            return owner;
        }
    }

    public sealed partial class Category : XmlElementRule
    {
        /// <summary>
        /// Two shared Category instances, each named by its own string-table entry.
        /// </summary>
        public static TokenSet.Category Standard = new TokenSet.Category(StringTable5.Lookup(-844210031));

        public static TokenSet.Category Extended = new TokenSet.Category(StringTable5.Lookup(-844210001));
    }
}
