internal sealed partial class DocumentRegistration : TypeRegistrationBase {
  public DocumentRegistration() {
  }
  static DocumentRegistration() {
    // The static constructor sets the target type once, before any instance is created or any
    // static member is used.
    documentType = typeof(ElementType2);
  }
  public override void RegisterDefaults() {
    // Four names are registered, each with RegistrationKind.All. The last two ids are also
    // registered by ImageRegistration.
    RegisterName(StringTable.GetString(-881155770), RegistrationKind.All);
    RegisterName(StringTable.GetString(-881192857), RegistrationKind.All);
    RegisterName(StringTable.GetString(-880829839), RegistrationKind.All);
    RegisterName(StringTable.GetString(-881743377), RegistrationKind.All);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override System.Type GetTargetType() {
    return documentType;
  }
  [System.Runtime.CompilerServices.SpecialName]
  protected override System.Type GetContainerType() {
    // The container type comes from HostObjectBridge rather than from this class.
    return HostObjectBridge.objectType;
  }
}
