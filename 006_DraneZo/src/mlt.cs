/*
 * Exposes type aqc through the xlk base with four read-write members, and dispatches named calls
 * by exact string match. Three getter/setter pairs map to aitx/aity, aitz/aiua and aiub/aiuc, and
 * a fourth pair maps to aitx/aity again.
 */
using System;

internal sealed partial class mlt : xlk
{
  static mlt()
  {
    mlt._targetType = typeof (aqc);
  }

  public override void RegisterDefaults()
  {
    this.duun(kgl.cqek(-2019261770), jp.ReadWrite);
    this.duun(kgl.cqek(-2018494946), jp.ReadWrite);
    this.duun(kgl.cqek(-2017931375), jp.ReadWrite);
    this.duun(kgl.cqek(-2018189047), jp.ReadWrite);
  }

  public override Type GetTargetType() => mlt._targetType;

  protected override Type GetBaseType() => dbo.ayly;

  protected override sbi InvokeMember(string name, sbi target, sbi[] arg)
  {
    // Getter branches return at once through dgxy; setter branches apply the argument's string and
    // then continue to the base call.
    aqc aqc1 = (aqc) target.__n8b37574e222aa689cc9a221b();
    if (name == kgl.cqek(-2019261786))
    {
      return this.dgxy(aqc1.aitx());
    }
    else if (name == kgl.cqek(-2019261614))
    {
      aqc1.aity(arg[0].ToString());
    }
    else if (name == kgl.cqek(-2019261618))
    {
      return this.dgxy(aqc1.aitz());
    }
    else if (name == kgl.cqek(-2019261572))
    {
      aqc1.aiua(arg[0].ToString());
    }
    else if (name == kgl.cqek(-2019261598))
    {
      return this.dgxy(aqc1.aiub());
    }
    else if (name == kgl.cqek(-2019261668))
    {
      aqc1.aiuc(arg[0].ToString());
    }
    else if (name == kgl.cqek(-2017661671))
    {
      return this.dgxy(aqc1.aitx());
    }
    else if (name == kgl.cqek(-2017661687))
    {
      aqc1.aity(arg[0].ToString());
    }
    else
    {
      // A name outside the eight handled here throws gcg and never reaches the base.
      throw new gcg(kgl.cqek(-2019261682));
    }
    return base.InvokeMember(name, target, arg);
  }
}
