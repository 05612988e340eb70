internal sealed partial class KeyboardLayoutCatalog : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem, IEntryProvider
{
    public sealed partial class KeyboardLayout : OptionBase, KeyboardLayoutCatalog.IKeyboardLayoutSource, IProjectable, IComparableValue
    {
        /// <summary>
        /// Default and Alternate come from factory methods that attach value rules after
        /// construction, and they pass false as the second constructor argument where every Preset
        /// passes true; they are declared first, so C# builds them before the presets.
        /// </summary>
        public static KeyboardLayout Default = CreateDefault();

        public static KeyboardLayout Alternate = CreateAlternate();

        public static KeyboardLayout Preset1 = new KeyboardLayout(StringResolver.cndg(105281576), true);

        public static KeyboardLayout Preset2 = new KeyboardLayout(StringResolver.cndg(105281637), true);

        public static KeyboardLayout Preset3 = new KeyboardLayout(StringResolver.cndg(105281628), true);

        public static KeyboardLayout Preset4 = new KeyboardLayout(StringResolver.cndg(105281673), true);

        /// <summary>
        /// Preset5 passes the same resolver argument as Alignment.Left; whether the two resolve
        /// alike depends on StringResolver.
        /// </summary>
        public static KeyboardLayout Preset5 = new KeyboardLayout(StringResolver.cndg(105271478), true);

        /// <summary>
        /// Builds the layout, supplies four ValueRules in a single eivi call, each pairing a
        /// resolver key with a ValueReference, and calls eivj only after that before returning;
        /// CreateAlternate repeats these steps.
        /// </summary>
        private static KeyboardLayout CreateDefault()
        {
            KeyboardLayout layout = new KeyboardLayout(StringResolver.cndg(105271440), false);
            layout.eivi(new IValueSource[] { new ValueRule(StringResolver.cndg(105281786), new ValueReference(StringResolver.cndg(105281744))), new ValueRule(StringResolver.cndg(105282353), new ValueReference(StringResolver.cndg(105282312))), new ValueRule(StringResolver.cndg(105282410), new ValueReference(StringResolver.cndg(105282375))), new ValueRule(StringResolver.cndg(105282471), new ValueReference(StringResolver.cndg(105282493))) });
            layout.eivj();
            return layout;
        }

        /// <summary>
        /// Reuses Default's first two rules, with the same keys and references, and replaces
        /// Default's last two with one different rule, so it has three rules in all.
        /// </summary>
        private static KeyboardLayout CreateAlternate()
        {
            KeyboardLayout layout = new KeyboardLayout(StringResolver.cndg(105282462), false);
            layout.eivi(new IValueSource[] { new ValueRule(StringResolver.cndg(105281786), new ValueReference(StringResolver.cndg(105281744))), new ValueRule(StringResolver.cndg(105282353), new ValueReference(StringResolver.cndg(105282312))), new ValueRule(StringResolver.cndg(105282549), new ValueReference(StringResolver.cndg(105282501))) });
            layout.eivj();
            return layout;
        }
    }

    public sealed partial class KeyboardKey : OptionBase
    {
        /// <summary>
        /// Nine shared keys, each built from one resolver string and nothing else.
        /// </summary>
        public static KeyboardKey Key1 = new KeyboardKey(StringResolver.cndg(105282111));

        public static KeyboardKey Key2 = new KeyboardKey(StringResolver.cndg(105267524));

        public static KeyboardKey Key3 = new KeyboardKey(StringResolver.cndg(105267473));

        public static KeyboardKey Key4 = new KeyboardKey(StringResolver.cndg(105282070));

        public static KeyboardKey Key5 = new KeyboardKey(StringResolver.cndg(105282151));

        public static KeyboardKey Key6 = new KeyboardKey(StringResolver.cndg(105282172));

        public static KeyboardKey Key7 = new KeyboardKey(StringResolver.cndg(105282122));

        public static KeyboardKey Key8 = new KeyboardKey(StringResolver.cndg(105267593));

        public static KeyboardKey Key9 = new KeyboardKey(StringResolver.cndg(105267628));
    }
}
