/*
 * Registers two read-write members, by decoded name, for the DataRefNode component type, with
 * FieldKindRegistry.DefaultType as its parent type.
 */
using System;

internal sealed class LksMemberRegistry : PropertyBindingBase
{
  private static readonly Type lksType;

  public override Type ComponentType() => LksMemberRegistry.lksType;

  protected override Type ParentType() => FieldKindRegistry.DefaultType;

  static LksMemberRegistry() => LksMemberRegistry.lksType = typeof (DataRefNode);

  public override void RegisterMembers()
  {
    this.Set(StringDecoder2.GetString(1581031278), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580688899), AccessFlags.ReadWrite);
  }
}
