internal sealed partial class AtjAttributeBinder : ElementDescriptorBase {
    /// <summary>
    /// Runs once before the type is first used, so TargetType always returns the type assigned
    /// here.
    /// </summary>
    static AtjAttributeBinder() {
        AtjAttributeBinder.targetType = typeof(AtjType);
    }
    /// <summary>
    /// Registers two read-write argument keys, the same pair that the Mwy and Uth binders also
    /// register.
    /// </summary>
    public override void RegisterArguments() {
        this.RegisterArgument(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        this.RegisterArgument(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() {
        return AtjAttributeBinder.targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ModuleType() {
        return ElementSupport.Module;
    }
}
