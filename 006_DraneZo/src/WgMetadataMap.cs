/*
 * Maps WgEntity: RegisterEntries passes four hashed ids to dygl, each read-write, and the
 * overrides return WgEntity and MapSettings.fbuy as the owner type.
 */
using System;

internal sealed partial class WgMetadataMap : MetadataMapBase
{
  static WgMetadataMap()
  {
    WgMetadataMap.wgType = typeof (WgEntity);
  }

  public override void RegisterEntries()
  {
    this.dygl(IdHasher.acny(1556948221), RegisterMode.ReadWrite);
    this.dygl(IdHasher.acny(1556458536), RegisterMode.ReadWrite);
    // These two ids close the list in every map of this set, after the map's own ids.
    this.dygl(IdHasher.acny(1556387646), RegisterMode.ReadWrite);
    this.dygl(IdHasher.acny(1556951870), RegisterMode.ReadWrite);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override Type __n4a407ac4617f53442f34cabf()
  {
    return WgMetadataMap.wgType;
  }

  [System.Runtime.CompilerServices.SpecialName]
  protected override Type GetOwnerType() => MapSettings.fbuy;
}
