/*
 * Subclass of axb that returns typeof(tbq) as its entry type, registers two pooled strings through
 * flxn with the same cii value, and returns fbt.bidp.
 */
using System;

internal sealed class TypeBinding : axb {
    private static readonly Type boundType;

    /// <summary>
    /// Runs once before first use, so GetEntryType never sees an unset field.
    /// </summary>
    static TypeBinding() {
        boundType = typeof(tbq);
    }

    public override void Configure() {
        flxn(StringPool.cnru(237857484), (cii)3);
        flxn(StringPool.cnru(237340081), (cii)3);
    }

    public override Type GetEntryType() {
        return boundType;
    }

    protected override Type __necd6d414142a63320ba4f6ab() {
        return fbt.bidp;
    }
}
