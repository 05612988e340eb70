internal sealed partial class ImageRegistration : TypeRegistrationBase {
  public ImageRegistration() {
  }
  static ImageRegistration() {
    // The static constructor sets this field once, before the type is first used, so GetTargetType
    // reports ImageElement's type.
    imageType = typeof(ImageElement);
  }
  public override void RegisterDefaults() {
    // This registers two of the four names that DocumentRegistration also registers, both with
    // RegistrationKind.All.
    RegisterName(StringTable.GetString(-880829839), RegistrationKind.All);
    RegisterName(StringTable.GetString(-881743377), RegistrationKind.All);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override System.Type GetTargetType() {
    return imageType;
  }
  [System.Runtime.CompilerServices.SpecialName]
  protected override System.Type GetContainerType() {
    return HostObjectBridge.objectType;
  }
}
