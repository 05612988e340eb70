/*
 * Binds TypeTarget to the reflection-style accessor layer by registering twelve read-write members
 * and reporting the object prototype type as provider. The last two member names are the same ones
 * that DateBindings and TypeBindings register.
 */
#pragma warning disable 1591
internal sealed partial class RegistrationModule : BaseFieldMapping
{
    /// <summary>
    /// The bound type is set once in the static constructor and returned by TargetType.
    /// </summary>
    static RegistrationModule() { boundType = typeof(TypeTarget); }
    public override void RegisterFunctions() {
      AddMember(StringTable.Get(619610296), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618910013), BindingKind.ReadWrite);
      AddMember(StringTable.Get(619609541), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618909967), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618909970), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618913510), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618913483), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618913488), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618913445), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618913419), BindingKind.ReadWrite);
      AddMember(StringTable.Get(619431210), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618910524), BindingKind.ReadWrite);
    }
    public override System.Type TargetType() { return boundType; }
    /// <summary>
    /// The provider type comes from the shared object prototype, like the other bindings.
    /// </summary>
    protected override System.Type ProviderType() { return ObjectPrototype2.ObjectType; }
}
