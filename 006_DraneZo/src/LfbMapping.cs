/*
 * Tells the descriptor registry about the lfb type. The static constructor records the type,
 * RegisterProperties registers two member keys, and the registry's root type is reported as the
 * base.
 */
#nullable disable
using System;

internal sealed partial class LfbMapping : CodecDescriptorBase
{
  static LfbMapping() => LfbMapping.mappedType = typeof (lfb);

  public override void RegisterProperties()
  {
    this.Register(StringTable.Get(1422079549), MappingKind.Member);
    this.Register(StringTable.Get(1422763933), MappingKind.Member);
  }

  public override Type TargetType() => LfbMapping.mappedType;

  protected override Type BaseType() => MemberRegistry.RootType;
}
