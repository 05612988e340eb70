/*
 * A labeled integer token with count 3, a fixed label and a fixed hexadecimal code.
 */
using System;

internal sealed class ThreeRowSection : LabeledIntToken
{
    public ThreeRowSection()
        : base(3, StringTable.GetString2(-231465085), System.Convert.ToInt32("40000070", 16))
    {
    }
}
