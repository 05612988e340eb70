/// <summary>
/// Holds shared Descriptor rules, each a named XmlElementRule built from a string-table entry.
/// Strict, Lenient and Legacy receive one NodeGroup wrapping an XmlElementItem, while Default and
/// Extended are built with no rules. Each constructor calls Seal only after any rules are added.
/// </summary>
internal sealed class Descriptors : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable {
    public sealed class Descriptor : XmlElementRule {
        private Descriptor(string a, bool b = true) : base(a, new FilterRule[0]) {
            if (b) {
                AddRules(new FilterRule[]{new NodeGroup(StringTable5.Lookup(-844218619), new XmlElementItem(StringTable5.Lookup(-844218597)))});
            }
            Seal();
        }
        public static Descriptors.Descriptor Default = new Descriptors.Descriptor(StringTable5.Lookup(-844218567), false);

        public static Descriptors.Descriptor Strict = new Descriptors.Descriptor(StringTable5.Lookup(-844218409), true);

        public static Descriptors.Descriptor Lenient = new Descriptors.Descriptor(StringTable5.Lookup(-844218397), true);

        public static Descriptors.Descriptor Legacy = new Descriptors.Descriptor(StringTable5.Lookup(-844218369), true);

        public static Descriptors.Descriptor Extended = new Descriptors.Descriptor(StringTable5.Lookup(-844218486), false);
    }
}
