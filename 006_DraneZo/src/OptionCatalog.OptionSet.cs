internal sealed partial class OptionCatalog : EntityBase, IIdentifiable, Described, ISerializable {
    public sealed partial class OptionSet : AttributedEntry {
        /// <summary>
        /// Holds the three resolver ids that AddPrimaryValue, AddSecondaryValue and
        /// AddTertiaryValue use as attribute keys, in that order. It is declared before the
        /// OptionSet fields, so it is set before they are constructed in this part.
        /// </summary>
        private static readonly string[] ValueKeys = new string[] { StringResolver.Get(-1442508492), StringResolver.Get(-1442508500), StringResolver.Get(-1442508535) };

        /// <summary>
        /// Nineteen shared option sets, each named from its own resolver id and created in
        /// declaration order when the type initializes.
        /// </summary>
        public static readonly OptionCatalog.OptionSet Option01 = new OptionCatalog.OptionSet(StringResolver.Get(-1442508445));
        public static readonly OptionCatalog.OptionSet Option02 = new OptionCatalog.OptionSet(StringResolver.Get(-1442508463));
        public static readonly OptionCatalog.OptionSet Option03 = new OptionCatalog.OptionSet(StringResolver.Get(-1442508480));
        public static readonly OptionCatalog.OptionSet Option04 = new OptionCatalog.OptionSet(StringResolver.Get(-1442508466));
        public static readonly OptionCatalog.OptionSet Option05 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505026));
        public static readonly OptionCatalog.OptionSet Option06 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505042));
        public static readonly OptionCatalog.OptionSet Option07 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505058));
        public static readonly OptionCatalog.OptionSet Option08 = new OptionCatalog.OptionSet(StringResolver.Get(-1442504976));
        public static readonly OptionCatalog.OptionSet Option09 = new OptionCatalog.OptionSet(StringResolver.Get(-1442504992));
        public static readonly OptionCatalog.OptionSet Option10 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505007));
        public static readonly OptionCatalog.OptionSet Option11 = new OptionCatalog.OptionSet(StringResolver.Get(-1442504996));
        public static readonly OptionCatalog.OptionSet Option12 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505011));
        public static readonly OptionCatalog.OptionSet Option13 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505157));
        public static readonly OptionCatalog.OptionSet Option14 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505173));
        public static readonly OptionCatalog.OptionSet Option15 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505189));
        public static readonly OptionCatalog.OptionSet Option16 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505206));
        public static readonly OptionCatalog.OptionSet Option17 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505119));
        public static readonly OptionCatalog.OptionSet Option18 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505106));
        public static readonly OptionCatalog.OptionSet Option19 = new OptionCatalog.OptionSet(StringResolver.Get(-1442505121));

        /// <summary>
        /// Adds the rules as attributes and returns this. Array covariance lets the OptionRule
        /// array pass as AttributeItem[] without a copy, and a null array is handed straight to
        /// AddAttributes.
        /// </summary>
        public OptionCatalog.OptionSet WithRules(OptionCatalog.OptionRule[] rules) {
            AttributeItem[] items = rules;
            AddAttributes(items);
            return this;
        }

        /// <summary>
        /// Adds one attribute keyed by the first ValueKeys id, with the value wrapped in NameText
        /// and no arguments, then returns this. When called on one of the static instances above,
        /// it changes that shared instance for every user.
        /// </summary>
        public OptionCatalog.OptionSet AddPrimaryValue(string value) {
            AddAttributes(new AttributeItem[] { new AttributeEntry(StringResolver.Get(-1442508492), (IValueProvider)new NameText(value), new AttributeArgument[0]) });
            return this;
        }

        /// <summary>
        /// Works like AddPrimaryValue but uses the second ValueKeys id as the key. Each call passes
        /// a new one-item array, so it chains with the other Add methods.
        /// </summary>
        public OptionCatalog.OptionSet AddSecondaryValue(string value) {
            AddAttributes(new AttributeItem[] { new AttributeEntry(StringResolver.Get(-1442508500), (IValueProvider)new NameText(value), new AttributeArgument[0]) });
            return this;
        }

        /// <summary>
        /// Follows the same pattern, keyed by the third ValueKeys id.
        /// </summary>
        public OptionCatalog.OptionSet AddTertiaryValue(string value) {
            AddAttributes(new AttributeItem[] { new AttributeEntry(StringResolver.Get(-1442508535), (IValueProvider)new NameText(value), new AttributeArgument[0]) });
            return this;
        }
    }
}
