/*
 * Targets vds over dbo.ayly and has the longest key list here: twelve keys, each built by kgl.cqek
 * and passed to duun with the same jp value.
 */
using System;

internal sealed partial class ComplexMapping : mhe
{
    public override Type GetTargetType()
    {
        return bpnx;
    }

    public override void RegisterEntries()
    {
        duun(kgl.cqek(-2018201534), (jp)3);
        duun(kgl.cqek(-2017932910), (jp)3);
        duun(kgl.cqek(-2018227033), (jp)3);
        duun(kgl.cqek(-2017932916), (jp)3);
        duun(kgl.cqek(-2017932865), (jp)3);
        duun(kgl.cqek(-2017932885), (jp)3);
        duun(kgl.cqek(-2017932736), (jp)3);
        duun(kgl.cqek(-2017932675), (jp)3);
        duun(kgl.cqek(-2017932694), (jp)3);
        duun(kgl.cqek(-2017932800), (jp)3);
        // These last two keys are the pair that every mapping class here passes last, so they do
        // not belong to vds alone.
        duun(kgl.cqek(-2018494946), (jp)3);
        duun(kgl.cqek(-2017931375), (jp)3);
    }

    protected override Type GetBaseType()
    {
        return dbo.ayly;
    }

    static ComplexMapping()
    {
        bpnx = typeof(vds);
    }
}
