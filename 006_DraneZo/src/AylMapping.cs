/*
 * Tells the descriptor registry about the ayl type. The static constructor records the mapped type
 * once, and RegisterProperties registers eight string-table keys as member mappings. TargetType
 * and BaseType then report that type and the registry's root type.
 */
#nullable disable
using System;

internal sealed partial class AylMapping : CodecDescriptorBase
{
  static AylMapping() => AylMapping.mappedType = typeof (ayl);

  public override void RegisterProperties()
  {
    // The last two keys in this list are the same pair that every mapping and evaluator class in
    // this program registers.
    this.Register(StringTable.Get(1422762785), MappingKind.Member);
    this.Register(StringTable.Get(1422790027), MappingKind.Member);
    this.Register(StringTable.Get(1422727790), MappingKind.Member);
    this.Register(StringTable.Get(1422236041), MappingKind.Member);
    this.Register(StringTable.Get(1422237297), MappingKind.Member);
    this.Register(StringTable.Get(1422762802), MappingKind.Member);
    this.Register(StringTable.Get(1422079549), MappingKind.Member);
    this.Register(StringTable.Get(1422763933), MappingKind.Member);
  }

  public override Type TargetType() => AylMapping.mappedType;

  protected override Type BaseType() => MemberRegistry.RootType;
}
