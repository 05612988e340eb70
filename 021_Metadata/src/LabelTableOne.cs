/*
 * Maps the integer values 0 through 3 to labels, each fetched from StringTable once when the class
 * initializes.
 */
using System;
using System.Collections.Generic;

internal sealed class LabelTableOne : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, String> labels = new Dictionary<int, String>()
    {
                {0, StringTable.GetTagName(-510326074)}, {1, StringTable.GetTagName(-510326051)}, {2, StringTable.GetTagName(-510326092)}, {3, StringTable.GetTagName(-510326123)}
    };
}
