/*
 * A labeled integer token with count 1, a fixed label and a fixed hexadecimal code. It overrides
 * its type code with a fixed byte.
 */
using System;

internal sealed class OneRowSection : LabeledIntToken
{
    public OneRowSection()
        : base(1, StringTable.GetString2(-231448193), System.Convert.ToInt32("40000033", 16))
    {
    }

    protected override Byte TypeCode()
    {
        byte b = System.Convert.ToByte("7A", 16);
        return b;
    }
}
