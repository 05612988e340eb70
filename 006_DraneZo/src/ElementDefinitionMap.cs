internal sealed partial class ElementDefinitionMap : TypeRegistrationBase {
    public ElementDefinitionMap() {
    }
    /// <summary>
    /// Runs once before the type is first used, so ContentType is already set when GetElementType
    /// reads it.
    /// </summary>
    static ElementDefinitionMap() {
        ContentType = typeof(ContentElement);
    }
    /// <summary>
    /// Registers seven string names, all with RegistrationKind.Attribute. Two of the keys are the
    /// same ones that ImageDescriptor and LineCoordinatesDescriptor use for their first two
    /// properties.
    /// </summary>
    public override void RegisterElements() {
        RegisterName(StringTable.GetString(-881148870), RegistrationKind.Attribute);
        RegisterName(StringTable.GetString(-881743363), RegistrationKind.Attribute);
        RegisterName(StringTable.GetString(-880829839), RegistrationKind.Attribute);
        RegisterName(StringTable.GetString(-881743377), RegistrationKind.Attribute);
        RegisterName(StringTable.GetString(-881155504), RegistrationKind.Attribute);
        RegisterName(StringTable.GetString(-881148683), RegistrationKind.Attribute);
        RegisterName(StringTable.GetString(-881148712), RegistrationKind.Attribute);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetElementType() {
        return ContentType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetDefinitionType() {
        return HostObjectBridge.objectType;
    }
}
