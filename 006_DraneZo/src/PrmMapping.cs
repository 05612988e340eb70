/*
 * Tells the descriptor registry about the prm type by recording the type, registering three member
 * keys and reporting the registry's root type as the base.
 */
#nullable disable
using System;

internal sealed partial class PrmMapping : CodecDescriptorBase
{
  static PrmMapping() => PrmMapping.mappedType = typeof (prm);

  public override void RegisterProperties()
  {
    this.Register(StringTable.Get(1422022830), MappingKind.Member);
    this.Register(StringTable.Get(1422079549), MappingKind.Member);
    this.Register(StringTable.Get(1422763933), MappingKind.Member);
  }

  public override Type TargetType() => PrmMapping.mappedType;

  protected override Type BaseType() => MemberRegistry.RootType;
}
