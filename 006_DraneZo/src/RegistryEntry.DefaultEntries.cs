internal sealed partial class RegistryEntry : RegistryBase {
    /// <summary>
    /// Runs once before the type is first used, so TargetType is already set when any lookup reads
    /// it.
    /// </summary>
    static RegistryEntry() {
        TargetType = typeof(TargetComponent);
    }
    public override void RegisterDefaultEntries() {
        Register(IdResolver.Resolve(1622535506), RegistrationMode.Standard);
        Register(IdResolver.Resolve(1622212249), RegistrationMode.Standard);
        Register(IdResolver.Resolve(1622733838), RegistrationMode.Standard);
    }
    public override System.Type GetTargetType() {
        return TargetType;
    }
    protected override System.Type GetFallbackType() {
        return FallbackHost.FallbackType;
    }
}
