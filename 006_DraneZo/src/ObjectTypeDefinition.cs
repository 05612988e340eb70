/*
 * Registers one read-only member for the object type. Create answers a single decoded name by
 * passing the target's NamedItem3 name to ResolveByName, and throws ScriptException for any other
 * name.
 */
using System;

internal sealed class ObjectTypeDefinition : RegistryComponent
{
  private static readonly Type objectType;

  static ObjectTypeDefinition() => ObjectTypeDefinition.objectType = typeof (object);

  public override void RegisterSignatures()
  {
    this.Set(StringDecoder2.GetString(1580436876), AccessFlags.Read);
  }

  public override Type ComponentType() => ObjectTypeDefinition.objectType;

  protected override Operand Create(string name, Operand target, Operand[] arguments)
  {
    // The target's value must be a NamedItem3, otherwise this cast throws.
    NamedItem3 instance = (NamedItem3) target.GetValue();
    if (name == StringDecoder2.GetString(1579564112))
      return ResolveByName(instance.GetName());
    throw new ScriptException(StringDecoder2.GetString(1579561816));
  }
}
