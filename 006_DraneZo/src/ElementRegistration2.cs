internal sealed partial class ElementRegistration2 : ElementDescriptorBase {
    /// <summary>
    /// The static constructor runs once before the class is first used, so every instance reports
    /// the same registered type.
    /// </summary>
    static ElementRegistration2() {
        RegisteredType = typeof(ElementType);
    }

    public override void RegisterAttributes() {
        // Both attributes are registered read-write, under names taken from the resource table.
        RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetRegisteredType() {
        return RegisteredType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType() {
        return ElementSupport.RegisteredType;
    }
}
