/*
 * Targets qzr over dbo.ayly and passes seven keys to duun, each built by kgl.cqek and sent with
 * the same jp value.
 */
using System;

internal sealed partial class ExtendedMapping : mhe
{
    public override Type GetTargetType()
    {
        return bklr;
    }

    public override void RegisterEntries()
    {
        duun(kgl.cqek(-2017927519), (jp)3);
        duun(kgl.cqek(-2017927341), (jp)3);
        duun(kgl.cqek(-2018476274), (jp)3);
        duun(kgl.cqek(-2017927354), (jp)3);
        duun(kgl.cqek(-2017927350), (jp)3);
        // The final two keys are the same pair that every mapping class here passes last.
        duun(kgl.cqek(-2018494946), (jp)3);
        duun(kgl.cqek(-2017931375), (jp)3);
    }

    protected override Type GetBaseType()
    {
        return dbo.ayly;
    }

    static ExtendedMapping()
    {
        bklr = typeof(qzr);
    }
}
