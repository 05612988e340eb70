/*
 * Binds TypeObject to the reflection-style accessor layer by registering two read-write members
 * and reporting the object prototype type as provider.
 */
#pragma warning disable 1591
internal sealed partial class TypeBindings : BaseFieldMapping
{
    static TypeBindings() { boundType = typeof(TypeObject); }
    public override void RegisterFunctions() {
      AddMember(StringTable.Get(619431210), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618910524), BindingKind.ReadWrite);
    }
    public override System.Type TargetType() { return boundType; }
    protected override System.Type ProviderType() { return ObjectPrototype2.ObjectType; }
}
