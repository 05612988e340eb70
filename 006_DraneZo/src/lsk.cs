/*
 * Exposes type lud through the mhe base, registering three read-write members and reporting
 * dbo.ayly as its base type.
 */
using System;

internal sealed partial class lsk : mhe
{
  static lsk()
  {
    lsk.cxoi = typeof (lud);
  }

  public override void RegisterDefaults()
  {
    this.duun(kgl.cqek(-2018185832), jp.ReadWrite);
    this.duun(kgl.cqek(-2018494946), jp.ReadWrite);
    this.duun(kgl.cqek(-2017931375), jp.ReadWrite);
  }

  public override Type GetTargetType() => lsk.cxoi;

  protected override Type GetBaseType() => dbo.ayly;
}
