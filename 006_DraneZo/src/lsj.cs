/*
 * Exposes type leq to the mhe member-binding base. It registers four read-write members and
 * handles two named calls itself: one returns cuqm wrapped by dgxy, the other passes the first
 * argument's string to cuqn.
 */
using System;

internal sealed partial class lsj : mhe
{
  static lsj()
  {
    lsj.cxoh = typeof (leq);
  }

  public override void RegisterDefaults()
  {
    this.duun(kgl.cqek(-2017932519), jp.ReadWrite);
    this.duun(kgl.cqek(-2018189047), jp.ReadWrite);
    this.duun(kgl.cqek(-2018494946), jp.ReadWrite);
    this.duun(kgl.cqek(-2017931375), jp.ReadWrite);
  }

  public override Type GetTargetType() => lsj.cxoh;

  protected override Type GetBaseType() => dbo.ayly;

  protected override sbi InvokeMember(string name, sbi target, sbi[] arg)
  {
    // The explicit cast needs the wrapped object to be an leq; any other type throws
    // InvalidCastException.
    leq shape = (leq) target.__n8b37574e222aa689cc9a221b();
    if (name == kgl.cqek(-2017661671))
    {
      return this.dgxy(shape.cuqm());
    }
    if (name == kgl.cqek(-2017661687))
    {
      shape.cuqn(arg[0].ToString());
      return this.dgxt();
    }
    return base.InvokeMember(name, target, arg);
  }
}
