/*
 * Matches MinimalMapping except that it targets tns: the same two shared keys go to duun over base
 * type dbo.ayly.
 */
using System;

internal sealed partial class SimpleMapping : mhe
{
    public override Type GetTargetType()
    {
        return bhvv;
    }

    public override void RegisterEntries()
    {
        duun(kgl.cqek(-2018494946), (jp)3);
        duun(kgl.cqek(-2017931375), (jp)3);
    }

    protected override Type GetBaseType()
    {
        return dbo.ayly;
    }

    static SimpleMapping()
    {
        bhvv = typeof(tns);
    }
}
