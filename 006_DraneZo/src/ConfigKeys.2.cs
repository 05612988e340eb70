/// <summary>
/// Defines ConfigKey, a name holder whose private constructor wraps a resolved string in NameText,
/// so the only instances are the three shared readonly keys created when the type initializes.
/// </summary>
internal sealed class ConfigKeys : RoleBase, IIdentifiable, Described, ISerializable {
    public sealed class ConfigKey {
        private NameText text;

        private ConfigKey(string name) {
            text = new NameText(name);
        }

        public static readonly ConfigKeys.ConfigKey HostKey = new ConfigKeys.ConfigKey(StringResolver.Get(-1442066378));
        public static readonly ConfigKeys.ConfigKey PortKey = new ConfigKeys.ConfigKey(StringResolver.Get(-1442505642));
        public static readonly ConfigKeys.ConfigKey TimeoutKey = new ConfigKeys.ConfigKey(StringResolver.Get(-1442066400));
    }
}
