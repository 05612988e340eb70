/*
 * Ties target type vvj to base type dbo.ayly and passes three keys to duun, each built by kgl.cqek
 * and sent with the same jp value.
 */
using System;

internal sealed partial class BriefMapping : mhe
{
    public override Type GetTargetType()
    {
        return bmph;
    }

    public override void RegisterEntries()
    {
        duun(kgl.cqek(-2018196245), (jp)3);
        duun(kgl.cqek(-2018494946), (jp)3);
        duun(kgl.cqek(-2017931375), (jp)3);
    }

    protected override Type GetBaseType()
    {
        return dbo.ayly;
    }

    static BriefMapping()
    {
        bmph = typeof(vvj);
    }
}
