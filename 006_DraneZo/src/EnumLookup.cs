/*
 * Maps integers to SaveMode members through a dictionary filled once from every defined member;
 * Lookup throws KeyNotFoundException for any integer that no member has.
 */
using System.Collections.Generic;

internal sealed class EnumLookup
{
    private static Dictionary<int, SaveMode> values;

    static EnumLookup()
    {
        EnumLookup.values = new Dictionary<int, SaveMode>();
        foreach (int value in System.Enum.GetValues(typeof(SaveMode)))
        {
            EnumLookup.values.Add(value, (SaveMode)value);
        }
    }

    public static SaveMode Lookup(int s)
    {
        return EnumLookup.values[s];
    }
}
