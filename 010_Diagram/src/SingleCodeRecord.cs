/*
 * A LabeledIntToken fixed to 1, a string-table label and 1073741838, whose TypeCode returns 122.
 */
using System;

sealed class SingleCodeRecord : LabeledIntToken
{
    public SingleCodeRecord() : base(1, StringTable.GetString2(-231447637), 1073741838)
    {
    }

    protected override byte TypeCode()
    {
        return 122;
    }
}
