/*
 * Exposes type dcg through the mhe base with six read-write members and dbo.ayly as its base type,
 * adding no call handling.
 */
using System;

internal sealed partial class mlu : mhe
{
  static mlu()
  {
    mlu.dbam = typeof (dcg);
  }

  public override void RegisterDefaults()
  {
    this.duun(kgl.cqek(-2018459225), jp.ReadWrite);
    this.duun(kgl.cqek(-2018456263), jp.ReadWrite);
    this.duun(kgl.cqek(-2018459051), jp.ReadWrite);
    this.duun(kgl.cqek(-2018456310), jp.ReadWrite);
    this.duun(kgl.cqek(-2018494946), jp.ReadWrite);
    this.duun(kgl.cqek(-2017931375), jp.ReadWrite);
  }

  public override Type GetTargetType() => mlu.dbam;

  protected override Type GetBaseType() => dbo.ayly;
}
