/*
 * Follows the same pattern as BriefMapping but targets tcp. The static constructor sets the field
 * before GetTargetType first reads it.
 */
using System;

internal sealed partial class CompactMapping : mhe
{
    public override Type GetTargetType()
    {
        return bkls;
    }

    public override void RegisterEntries()
    {
        // This first key is the only one that differs from BriefMapping's list.
        duun(kgl.cqek(-2018037558), (jp)3);
        duun(kgl.cqek(-2018494946), (jp)3);
        duun(kgl.cqek(-2017931375), (jp)3);
    }

    protected override Type GetBaseType()
    {
        return dbo.ayly;
    }

    static CompactMapping()
    {
        bkls = typeof(tcp);
    }
}
