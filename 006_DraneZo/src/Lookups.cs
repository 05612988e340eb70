/// <summary>
/// Defines a fixed set of named OptionSet values nested in Lookups, each created once as a static
/// field and sealed at the end of its constructor.
/// </summary>
internal sealed class Lookups : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState {
    public sealed class OptionSet : EnumBase {
        private OptionSet(string name, bool withDefaults = true) : base(name, System.Array.Empty<ErrorDetail>()) {
            // Secondary, Tertiary and Quaternary pass true and receive one default NodeGroup3
            // child that wraps an XmlWrapper. Primary and Fallback pass false and get no default
            // child.
            if (withDefaults) {
                AddChildren(new ErrorDetail[]{new NodeGroup3(StringDecoder2.GetString(1581245939), new XmlWrapper(StringDecoder2.GetString(1581245845)))});
            }
            Seal();
        }
        public static Lookups.OptionSet Primary = new Lookups.OptionSet(StringDecoder2.GetString(1581245879), false);
        public static Lookups.OptionSet Secondary = new Lookups.OptionSet(StringDecoder2.GetString(1581245505), true);
        public static Lookups.OptionSet Tertiary = new Lookups.OptionSet(StringDecoder2.GetString(1581245549), true);
        public static Lookups.OptionSet Quaternary = new Lookups.OptionSet(StringDecoder2.GetString(1581245561), true);
        public static Lookups.OptionSet Fallback = new Lookups.OptionSet(StringDecoder2.GetString(1581245444), false);
    }
}
