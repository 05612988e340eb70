internal sealed partial class DescriptorTable : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange {
    public sealed partial class Descriptor : XmlElementRule {
        /// <summary>
        /// Preset descriptors, created once during static initialization in declaration order, so
        /// every StringTable5 lookup below runs at that time rather than on access. Most presets
        /// pass two looked-up strings to the two-argument constructor, and each field holds one
        /// shared instance for all callers.
        /// </summary>
        public static DescriptorTable.Descriptor Descriptor01 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212924), StringTable5.Lookup(-844212908));
        public static DescriptorTable.Descriptor Descriptor02 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212892), StringTable5.Lookup(-844212875));
        public static DescriptorTable.Descriptor Descriptor03 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212987), StringTable5.Lookup(-844212971));
        public static DescriptorTable.Descriptor Descriptor04 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212955), StringTable5.Lookup(-844212938));
        public static DescriptorTable.Descriptor Descriptor05 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212794), StringTable5.Lookup(-844212782));
        public static DescriptorTable.Descriptor Descriptor06 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212766), StringTable5.Lookup(-844212749));
        public static DescriptorTable.Descriptor Descriptor07 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212861), StringTable5.Lookup(-844212845));
        public static DescriptorTable.Descriptor Descriptor08 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212829), StringTable5.Lookup(-844212813));
        /// <summary>
        /// The only preset built from a single looked-up string, so it uses a one-argument
        /// constructor overload instead of the two-argument one used by the other presets.
        /// </summary>
        public static DescriptorTable.Descriptor Descriptor09 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212669));
        public static DescriptorTable.Descriptor Descriptor10 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212655), StringTable5.Lookup(-844212640));
        public static DescriptorTable.Descriptor Descriptor11 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212624), StringTable5.Lookup(-844212735));
        public static DescriptorTable.Descriptor Descriptor12 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212719), StringTable5.Lookup(-844212701));
        public static DescriptorTable.Descriptor Descriptor13 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212685), StringTable5.Lookup(-844212542));
        public static DescriptorTable.Descriptor Descriptor14 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212526), StringTable5.Lookup(-844212498));
        public static DescriptorTable.Descriptor Descriptor15 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212482), StringTable5.Lookup(-844212595));
        public static DescriptorTable.Descriptor Descriptor16 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212579), StringTable5.Lookup(-844212563));
        public static DescriptorTable.Descriptor Descriptor17 = new DescriptorTable.Descriptor(StringTable5.Lookup(-844212547), StringTable5.Lookup(-844212404));
        /// <summary>
        /// Builds a descriptor whose name is a fixed table entry and whose content is the caller's
        /// value, as an alternative to the preset fields.
        /// </summary>
        public static DescriptorTable.Descriptor Create(string value) {
            // The name key is constant, so every descriptor from this method shares the same name
            // and differs only in content; the lookup is repeated on each call rather than cached.
            string name = StringTable5.Lookup(-844219080);
            string content = value;
            // A new instance is made on every call, so two calls with the same value give distinct
            // objects; the value is passed through unchanged, including null.
            DescriptorTable.Descriptor descriptor = new DescriptorTable.Descriptor(name, content);
            return descriptor;
        }
    }
}
