/*
 * Maps the integer values 0 through 3 to a second set of labels, fetched from StringTable at class
 * initialization.
 */
using System;
using System.Collections.Generic;

internal sealed class LabelTableTwo : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, String> labels = new Dictionary<int, String>()
    {
                {0, StringTable.GetTagName(-510310708)}, {1, StringTable.GetTagName(-510310719)}, {2, StringTable.GetTagName(-510328941)}, {3, StringTable.GetTagName(-510328932)}
    };
}
