/*
 * Tells the descriptor registry about the xlj type by recording the type, registering three member
 * keys and reporting the registry's root type as the base.
 */
#nullable disable
using System;

internal sealed partial class XljMapping : CodecDescriptorBase
{
  static XljMapping() => XljMapping.mappedType = typeof (xlj);

  public override void RegisterProperties()
  {
    this.Register(StringTable.Get(1422260559), MappingKind.Member);
    this.Register(StringTable.Get(1422079549), MappingKind.Member);
    this.Register(StringTable.Get(1422763933), MappingKind.Member);
  }

  public override Type TargetType() => XljMapping.mappedType;

  protected override Type BaseType() => MemberRegistry.RootType;
}
