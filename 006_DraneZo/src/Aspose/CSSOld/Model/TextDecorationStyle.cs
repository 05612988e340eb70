/*
 * Lists decoration line styles, Dotted at 0 through Wavy at 4.
 */
using System;

namespace Aspose.CSSOld.Model
{
    internal enum TextDecorationStyle
    {
        Dotted,
        Dashed,
        Solid,
        Double,
        Wavy,
    }
}
