/// <summary>
/// Declares five shared log levels built the same way as FeatureCatalog's flags: they use the same
/// name resolver ids and attribute key but a different attribute value id, and Trace and Error are
/// created without the attribute. Each constructor completes its level after adding any optional
/// attribute.
/// </summary>
internal sealed class LevelCatalog : EntityBase, IIdentifiable, Described, ISerializable {
    public sealed class LogLevel : AttributedEntry {
        private LogLevel(string name, bool withAttribute = true) : base(name, new AttributeItem[0]) {
            if (withAttribute) {
                AddAttributes(new AttributeItem[] { new AttributeEntry(StringResolver.Get(-1442506760), new AttributeValueText(StringResolver.Get(-1442506212))) });
            }
            Complete();
        }

        /// <summary>
        /// These fields are readonly, so the five instances cannot be replaced after the type
        /// initializes.
        /// </summary>
        public static readonly LevelCatalog.LogLevel Trace = new LevelCatalog.LogLevel(StringResolver.Get(-1442507144), false);
        public static readonly LevelCatalog.LogLevel Debug = new LevelCatalog.LogLevel(StringResolver.Get(-1442507158), true);
        public static readonly LevelCatalog.LogLevel Info = new LevelCatalog.LogLevel(StringResolver.Get(-1442507170), true);
        public static readonly LevelCatalog.LogLevel Warning = new LevelCatalog.LogLevel(StringResolver.Get(-1442506830), true);
        public static readonly LevelCatalog.LogLevel Error = new LevelCatalog.LogLevel(StringResolver.Get(-1442506839), false);
    }
}
