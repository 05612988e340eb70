internal sealed partial class OptionCatalog : IOptionSource, IOptionReader, IOptionWriter, ITextContent, IOptionValidator, IOptionFormatter
{
    public sealed partial class SimpleOption : OptionBase
    {
        /// <summary>
        /// Each field holds one SimpleOption whose name is the text ResourceStrings returns for its
        /// numeric key. All nine are created when the class's statics are first initialized.
        /// </summary>
        public static OptionCatalog.SimpleOption OptionOne = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924293909));
        public static OptionCatalog.SimpleOption OptionTwo = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924313014));
        public static OptionCatalog.SimpleOption OptionThree = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924313057));
        public static OptionCatalog.SimpleOption OptionFour = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924293902));
        public static OptionCatalog.SimpleOption OptionFive = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924293885));
        public static OptionCatalog.SimpleOption OptionSix = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924293848));
        public static OptionCatalog.SimpleOption OptionSeven = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924293826));
        public static OptionCatalog.SimpleOption OptionEight = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924312953));
        public static OptionCatalog.SimpleOption OptionNine = new OptionCatalog.SimpleOption(ResourceStrings.GetText(-924312990));
    }

    /// <summary>
    /// A named option made of child nodes. Its instances exist only as the static profiles below,
    /// because the constructor is private.
    /// </summary>
    public sealed class CompositeOption : OptionBase, OptionCatalog.IOptionSet, IOptionEmitter, ITextContent
    {
        /// <summary>
        /// The base always starts with an empty node array. Passing false lets a factory add nodes
        /// before Initialize runs.
        /// </summary>
        private CompositeOption(string name, bool initialize = true) : base(name, System.Array.Empty<OptionNode>())
        {
            if (initialize) {
                Initialize();
            }
        }

        /// <summary>
        /// Static initializers run in textual order, so the two factory-built profiles are created
        /// before the others. The five profiles built directly are initialized at once with no
        /// nodes added in this class.
        /// </summary>
        public static OptionCatalog.CompositeOption FullProfile = CreateFullProfile();
        public static OptionCatalog.CompositeOption ReducedProfile = CreateReducedProfile();
        public static OptionCatalog.CompositeOption StandardProfile = new OptionCatalog.CompositeOption(ResourceStrings.GetText(-924294436), true);
        public static OptionCatalog.CompositeOption AlternativeProfile = new OptionCatalog.CompositeOption(ResourceStrings.GetText(-924294399), true);
        public static OptionCatalog.CompositeOption CompactProfile = new OptionCatalog.CompositeOption(ResourceStrings.GetText(-924294328), true);
        public static OptionCatalog.CompositeOption ExtendedProfile = new OptionCatalog.CompositeOption(ResourceStrings.GetText(-924294275), true);
        public static OptionCatalog.CompositeOption CustomProfile = new OptionCatalog.CompositeOption(ResourceStrings.GetText(-924316832), true);

        private static OptionCatalog.CompositeOption CreateFullProfile()
        {
            // Passing false defers Initialize. Otherwise it would run once on the empty node list
            // and again after AddNodes.
            var profile = new OptionCatalog.CompositeOption(ResourceStrings.GetText(-924316798), false);
            // Four entries, each pairing one resource text with an OptionKey built from another
            // resource text.
            profile.AddNodes(new OptionNode[] {
                new OptionEntry(ResourceStrings.GetText(-924294226), new OptionKey(ResourceStrings.GetText(-924294220))),
                new OptionEntry(ResourceStrings.GetText(-924294187), new OptionKey(ResourceStrings.GetText(-924294148))),
                new OptionEntry(ResourceStrings.GetText(-924294114), new OptionKey(ResourceStrings.GetText(-924294109))),
                new OptionEntry(ResourceStrings.GetText(-924294077), new OptionKey(ResourceStrings.GetText(-924294039)))
            });
            // Initialize is called only after all four entries are in place.
            profile.Initialize();
            return profile;
        }

        private static OptionCatalog.CompositeOption CreateReducedProfile()
        {
            var profile = new OptionCatalog.CompositeOption(ResourceStrings.GetText(-924294006), false);
            // The first two entries use the same resource keys as the first two of FullProfile.
            // The third pair belongs to this profile only, giving three entries in all.
            profile.AddNodes(new OptionNode[] {
                new OptionEntry(ResourceStrings.GetText(-924294226), new OptionKey(ResourceStrings.GetText(-924294220))),
                new OptionEntry(ResourceStrings.GetText(-924294187), new OptionKey(ResourceStrings.GetText(-924294148))),
                new OptionEntry(ResourceStrings.GetText(-924293999), new OptionKey(ResourceStrings.GetText(-924293983)))
            });
            // As in CreateFullProfile, Initialize runs once, after the nodes are added.
            profile.Initialize();
            return profile;
        }
    }
}
