/*
 * Holds a fixed table of display labels for the integer values 2 through 5 only.
 */
using System.Collections.Generic;

internal sealed class SmallValueLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { 2, "Value 2" },
        { 3, "Value 3" },
        { 4, "Value 4" },
        { 5, "Value 5" }
    };
}
