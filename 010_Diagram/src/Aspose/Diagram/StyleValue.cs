/*
 * Flags where Bold, 17, and Italic, 34, each span two bits.
 */
using System;

namespace Aspose.Diagram {
    [Flags]
    public enum StyleValue {
        Bold = 17,
        Italic = 34,
        Underline = 4,
        SmallCaps = 8,
        Undefined = int.MinValue,
    }
}
