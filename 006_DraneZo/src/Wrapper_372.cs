internal sealed partial class MwyAttributeBinder : ElementDescriptorBase {
    /// <summary>
    /// Runs once before the type's first use, so TargetType returns the same type for every
    /// instance.
    /// </summary>
    static MwyAttributeBinder() {
        MwyAttributeBinder.targetType = typeof(MwyType);
    }
    /// <summary>
    /// Registers the same two read-write argument keys as AtjAttributeBinder, in the same order.
    /// </summary>
    public override void RegisterArguments() {
        this.RegisterArgument(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        this.RegisterArgument(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() {
        return MwyAttributeBinder.targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ModuleType() {
        return ElementSupport.Module;
    }
}
internal sealed partial class PxdAttributeBinder : ElementDescriptorBase {
    /// <summary>
    /// Each binder's static constructor assigns its own target type. PxdAttributeBinder differs
    /// from the other two only in that type and in its argument keys.
    /// </summary>
    static PxdAttributeBinder() {
        PxdAttributeBinder.targetType = typeof(PxdType);
    }
    public override void RegisterArguments() {
        // Both arguments are read-write, and neither key is the pair that the Atj, Mwy and Uth
        // binders share.
        this.RegisterArgument(ResourceStrings.GetString(990108897), AttributeFlags.ReadWrite);
        this.RegisterArgument(ResourceStrings.GetString(990690313), AttributeFlags.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() {
        return PxdAttributeBinder.targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ModuleType() {
        return ElementSupport.Module;
    }
}
internal sealed partial class UthAttributeBinder : ElementDescriptorBase {
    static UthAttributeBinder() {
        UthAttributeBinder.targetType = typeof(UthType);
    }
    public override void RegisterArguments() {
        // Adds one key ahead of the pair shared with AtjAttributeBinder and MwyAttributeBinder, so
        // this binder takes three read-write arguments.
        this.RegisterArgument(ResourceStrings.GetString(990479483), AttributeFlags.ReadWrite);
        this.RegisterArgument(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        this.RegisterArgument(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() {
        return UthAttributeBinder.targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ModuleType() {
        // All binders here report the same module, ElementSupport.Module.
        return ElementSupport.Module;
    }
}
