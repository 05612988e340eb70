/*
 * Holds a fixed table of display labels for twelve specific integer values, from 0 up to 519;
 * values outside this set have no entry.
 */
using System.Collections.Generic;

internal sealed class ValueLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { 0, "Value 0" },
        { 1, "Value 1" },
        { 2, "Value 2" },
        { 3, "Value 3" },
        { 4, "Value 4" },
        { 5, "Value 5" },
        { 6, "Value 6" },
        { 16, "Value 16" },
        { 256, "Value 256" },
        { 257, "Value 257" },
        { 512, "Value 512" },
        { 519, "Value 519" }
    };
}
