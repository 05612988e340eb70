/*
 * Registers five read-write members, by decoded name, for the ImageElementSettings component type,
 * with FieldKindRegistry.DefaultType as its parent type; the component type is fixed once in the
 * static constructor.
 */
using System;

internal sealed class RmgMemberRegistry : PropertyBindingBase
{
  private static readonly Type rmgType;

  public override Type ComponentType() => RmgMemberRegistry.rmgType;

  protected override Type ParentType() => FieldKindRegistry.DefaultType;

  static RmgMemberRegistry() => RmgMemberRegistry.rmgType = typeof (ImageElementSettings);

  public override void RegisterMembers()
  {
    this.Set(StringDecoder2.GetString(1580919758), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580664529), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580919773), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
  }
}
