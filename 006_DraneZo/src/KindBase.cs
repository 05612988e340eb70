abstract internal partial class KindBase : ChainBase {
    public sealed partial class KindRegistry : ChainBase, KindBase.IKind, FilterBlock, IDescribable {
        public sealed partial class KindValue : XmlElementRule {
            /// <summary>
            /// The eight instances are created in declaration order when KindValue's static fields
            /// are first initialized, each from its own StringTable5 entry.
            /// </summary>
            public static KindBase.KindRegistry.KindValue Value1 = new KindBase.KindRegistry.KindValue(StringTable5.Lookup(-844217423));
            public static KindBase.KindRegistry.KindValue Value2 = new KindBase.KindRegistry.KindValue(StringTable5.Lookup(-844215221));
            public static KindBase.KindRegistry.KindValue Value3 = new KindBase.KindRegistry.KindValue(StringTable5.Lookup(-844215195));
            public static KindBase.KindRegistry.KindValue Value4 = new KindBase.KindRegistry.KindValue(StringTable5.Lookup(-844215184));
            public static KindBase.KindRegistry.KindValue Value5 = new KindBase.KindRegistry.KindValue(StringTable5.Lookup(-844215285));
            public static KindBase.KindRegistry.KindValue Value6 = new KindBase.KindRegistry.KindValue(StringTable5.Lookup(-844215272));
            public static KindBase.KindRegistry.KindValue Value7 = new KindBase.KindRegistry.KindValue(StringTable5.Lookup(-844215243));
            /// <summary>
            /// These fields are public static but not readonly, so any code that can reach
            /// KindValue may replace an instance after initialization, and later readers then see
            /// the replacement.
            /// </summary>
            public static KindBase.KindRegistry.KindValue Value8 = new KindBase.KindRegistry.KindValue(StringTable5.Lookup(-844215101));
        }
    }
}
