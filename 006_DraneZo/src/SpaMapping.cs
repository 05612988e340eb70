/*
 * Tells the descriptor registry about the spa type. The static constructor records the type,
 * RegisterProperties registers seven member keys, and the registry's root type is reported as the
 * base.
 */
#nullable disable
using Aspose.Page.XPS.XpsModel;
using System;

internal sealed partial class SpaMapping : CodecDescriptorBase
{
  static SpaMapping() => SpaMapping.mappedType = typeof (spa);

  public override void RegisterProperties()
  {
    this.Register(StringTable.Get(1422759671), MappingKind.Member);
    this.Register(StringTable.Get(1422759621), MappingKind.Member);
    this.Register(StringTable.Get(1422059644), MappingKind.Member);
    this.Register(StringTable.Get(1422759634), MappingKind.Member);
    this.Register(StringTable.Get(1422759646), MappingKind.Member);
    // These last two keys are the same pair that every mapping and evaluator class in this program
    // registers.
    this.Register(StringTable.Get(1422079549), MappingKind.Member);
    this.Register(StringTable.Get(1422763933), MappingKind.Member);
  }

  public override Type TargetType() => SpaMapping.mappedType;

  protected override Type BaseType() => MemberRegistry.RootType;
}
