internal sealed partial class SettingsRegistry : ugt {
    /// <summary>
    /// Runs once before the class is first used, so entryType already holds typeof(CacheEntry) when
    /// the override below returns it.
    /// </summary>
    static SettingsRegistry() {
        entryType = typeof(CacheEntry);
    }
    public override void RegisterEntries() {
        // Registers thirteen entries in the order listed, each named by a string
        // StringResolver.awvq resolves from its integer argument and passed to elyo with
        // RegistrationMode.Standard.
        elyo(StringResolver.awvq(-1048199314), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1048199226), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1048199180), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1047946705), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1048199188), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1048200185), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1047971121), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1048200183), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1047959770), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1048200134), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1047763948), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1048206470), RegistrationMode.Standard);
        elyo(StringResolver.awvq(-1047711287), RegistrationMode.Standard);
    }
    /// <summary>
    /// Returns the type set in the static constructor, so every call gives the same Type.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type __n1d410715c5baea18ca16d4a6() {
        return entryType;
    }
    /// <summary>
    /// Returns the Type held in ResourceKeys.bywl rather than one stored on this class.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type __ne32e048fedbd19374b1c9398() {
        return ResourceKeys.bywl;
    }
}
