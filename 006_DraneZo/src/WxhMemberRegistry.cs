/*
 * Registers seven read-write members, by decoded name, for the SizeProvider component type, with
 * FieldKindRegistry.DefaultType as its parent type; two of its name ids are the same as ids used
 * in RmgMemberRegistry.
 */
using System;

internal sealed class WxhMemberRegistry : PropertyBindingBase
{
  private static readonly Type wxhType;

  public override Type ComponentType() => WxhMemberRegistry.wxhType;

  protected override Type ParentType() => FieldKindRegistry.DefaultType;

  static WxhMemberRegistry() => WxhMemberRegistry.wxhType = typeof (SizeProvider);

  public override void RegisterMembers()
  {
    this.Set(StringDecoder2.GetString(1580719636), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580917871), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580719115), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580719855), AccessFlags.ReadWrite);
    this.Set(StringDecoder2.GetString(1580719866), AccessFlags.ReadWrite);
  }
}
