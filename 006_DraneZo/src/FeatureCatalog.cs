/// <summary>
/// Declares five shared feature flags, each an attributed entry named from its own resolver id. The
/// private constructor starts with an empty attribute array and adds one fixed key/value attribute
/// only when withAttribute is true. It then completes the entry, after any attribute has been
/// added.
/// </summary>
internal sealed class FeatureCatalog : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource {
    public sealed class FeatureFlag : AttributedEntry {
        private FeatureFlag(string name, bool withAttribute = true) : base(name, new AttributeItem[0]) {
            if (withAttribute) {
                AddAttributes(new AttributeItem[] { new AttributeEntry(StringResolver.Get(-1442506760), new AttributeValueText(StringResolver.Get(-1442506795))) });
            }
            Complete();
        }

        /// <summary>
        /// Basic and Trial pass false and get no attribute; Advanced, Extended and Legacy get the
        /// fixed attribute.
        /// </summary>
        public static FeatureCatalog.FeatureFlag BasicFeature = new FeatureCatalog.FeatureFlag(StringResolver.Get(-1442507144), false);
        public static FeatureCatalog.FeatureFlag AdvancedFeature = new FeatureCatalog.FeatureFlag(StringResolver.Get(-1442507158), true);
        public static FeatureCatalog.FeatureFlag ExtendedFeature = new FeatureCatalog.FeatureFlag(StringResolver.Get(-1442507170), true);
        public static FeatureCatalog.FeatureFlag LegacyFeature = new FeatureCatalog.FeatureFlag(StringResolver.Get(-1442506830), true);
        public static FeatureCatalog.FeatureFlag TrialFeature = new FeatureCatalog.FeatureFlag(StringResolver.Get(-1442506839), false);
    }
}
