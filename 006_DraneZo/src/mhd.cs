/*
 * Exposes type hgf through the mhe base, registering three read-write members and reporting
 * dbo.ayly as its base type.
 */
using System;

internal sealed partial class mhd : mhe
{
  static mhd()
  {
    mhd.dage = typeof (hgf);
  }

  public override void RegisterDefaults()
  {
    this.duun(kgl.cqek(-2018185832), jp.ReadWrite);
    this.duun(kgl.cqek(-2018494946), jp.ReadWrite);
    this.duun(kgl.cqek(-2017931375), jp.ReadWrite);
  }

  public override Type GetTargetType() => mhd.dage;

  protected override Type GetBaseType() => dbo.ayly;
}
