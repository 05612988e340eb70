/*
 * Pins a LabeledRecord to one label and the number 16617, and always reports record flags of 123.
 */
using System;

internal sealed class FixedRecord4 : LabeledRecord
{
    public FixedRecord4(Byte[] e, Int32 f) : base(e, f, StringTable.GetString2(-231465979), 16617)
    {
    }

    public FixedRecord4() : base(StringTable.GetString2(-231465979), 16617)
    {
    }

    override protected Byte GetRecordFlags() => 123;
}
