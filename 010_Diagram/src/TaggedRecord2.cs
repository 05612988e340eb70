/*
 * A token whose constructor fixes zero, a string-table label and an integer in the base.
 */
using System;

internal sealed class TaggedRecord2 : LabeledIntToken {
    public TaggedRecord2() : base(0, StringTable.GetString2(-231434398), 1073741991) { }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte TypeCode() {
        return 122;
    }
}
