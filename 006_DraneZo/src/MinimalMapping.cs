/*
 * Targets pyf over dbo.ayly and passes only the two keys that every mapping here shares, with none
 * of its own.
 */
using System;

internal sealed partial class MinimalMapping : mhe
{
    public override Type GetTargetType()
    {
        return blmi;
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

    static MinimalMapping()
    {
        blmi = typeof(pyf);
    }
}
