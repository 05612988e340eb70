/*
 * Maps OorEntity: RegisterEntries passes five hashed ids to dygl, each read-write, and the
 * overrides return the cached entity type and the owner type MapSettings.fbuy.
 */
using System;

internal sealed partial class OorMetadataMap : MetadataMapBase
{
  static OorMetadataMap()
  {
    OorMetadataMap.oorType = typeof (OorEntity);
  }

  public override void RegisterEntries()
  {
    this.dygl(IdHasher.acny(1556952679), RegisterMode.ReadWrite);
    this.dygl(IdHasher.acny(1556449318), RegisterMode.ReadWrite);
    this.dygl(IdHasher.acny(1556952980), RegisterMode.ReadWrite);
    // These last two ids also appear in every other map in this set; the first three are this
    // map's own.
    this.dygl(IdHasher.acny(1556387646), RegisterMode.ReadWrite);
    this.dygl(IdHasher.acny(1556951870), RegisterMode.ReadWrite);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override Type __n4a407ac4617f53442f34cabf()
  {
    return OorMetadataMap.oorType;
  }

  [System.Runtime.CompilerServices.SpecialName]
  protected override Type GetOwnerType() => MapSettings.fbuy;
}
