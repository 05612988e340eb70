/*
 * Maps VebEntity: three hashed ids go to dygl in read-write mode, and the overrides report
 * VebEntity and MapSettings.fbuy.
 */
using System;

internal sealed partial class VebMetadataMap : MetadataMapBase
{
  /// <summary>
  /// The static constructor runs before any static member is used, so vebType is set whenever the
  /// override below reads it.
  /// </summary>
  static VebMetadataMap()
  {
    VebMetadataMap.vebType = typeof (VebEntity);
  }

  public override void RegisterEntries()
  {
    this.dygl(IdHasher.acny(1556189509), RegisterMode.ReadWrite);
    this.dygl(IdHasher.acny(1556387646), RegisterMode.ReadWrite);
    this.dygl(IdHasher.acny(1556951870), RegisterMode.ReadWrite);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override Type __n4a407ac4617f53442f34cabf()
  {
    return VebMetadataMap.vebType;
  }

  [System.Runtime.CompilerServices.SpecialName]
  protected override Type GetOwnerType() => MapSettings.fbuy;
}
