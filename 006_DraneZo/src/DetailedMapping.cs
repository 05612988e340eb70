/*
 * Targets bqs over dbo.ayly and passes seven keys to duun, each built by kgl.cqek and sent with
 * the same jp value.
 */
using System;

internal sealed partial class DetailedMapping : mhe
{
    public override Type GetTargetType()
    {
        return bmpg;
    }

    public override void RegisterEntries()
    {
        duun(kgl.cqek(-2018200969), (jp)3);
        // This key also appears in ComplexMapping's list.
        duun(kgl.cqek(-2017932800), (jp)3);
        duun(kgl.cqek(-2018043337), (jp)3);
        duun(kgl.cqek(-2017932745), (jp)3);
        duun(kgl.cqek(-2018353713), (jp)3);
        duun(kgl.cqek(-2018494946), (jp)3);
        duun(kgl.cqek(-2017931375), (jp)3);
    }

    protected override Type GetBaseType()
    {
        return dbo.ayly;
    }

    static DetailedMapping()
    {
        // Runs before the first access to a static member, so GetTargetType finds the field
        // already set.
        bmpg = typeof(bqs);
    }
}
