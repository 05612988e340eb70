/*
 * Maps EnxEntity for the metadata base class: RegisterEntries hands two hashed ids to dygl in
 * read-write mode, and the overrides report EnxEntity and the owner type MapSettings.fbuy.
 */
using System;

internal sealed partial class EnxMetadataMap : MetadataMapBase
{
  static EnxMetadataMap()
  {
    EnxMetadataMap.enxType = typeof (EnxEntity);
  }

  public override void RegisterEntries()
  {
    this.dygl(IdHasher.acny(1556387646), RegisterMode.ReadWrite);
    this.dygl(IdHasher.acny(1556951870), RegisterMode.ReadWrite);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override Type __n4a407ac4617f53442f34cabf()
  {
    return EnxMetadataMap.enxType;
  }

  [System.Runtime.CompilerServices.SpecialName]
  protected override Type GetOwnerType() => MapSettings.fbuy;
}
