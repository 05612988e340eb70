/*
 * Enumerates list marker styles with implicit values from zero, so Disc is 0, Decimal 3 and None
 * 14.
 */
using System;

namespace Aspose.CSSOld.Model
{
    internal enum ListStyleType
    {
        Disc,
        Circle,
        Square,
        Decimal,
        DecimalLeadingZero,
        LowerRoman,
        UpperRoman,
        LowerGreek,
        LowerLatin,
        UpperLatin,
        Armenian,
        Georgian,
        LowerAlpha,
        UpperAlpha,
        None,
    }
}
