/*
 * Converts between strings and AlignmentKind values in both directions. Parsing upper-cases the
 * input and compares it with five table strings in turn. Formatting maps each of the five kinds to
 * its own table string, read from different table entries than parsing uses. Unmatched text or an
 * unknown value throws ArgumentException.
 */
using System;

internal sealed class AlignmentConverter : EnumConverterBase
{
    protected override Enum __ndca21dd51f8b19c65c41fd92(string a)
    {
        // ToUpper uses the current culture, so matching is done against the culture-sensitive
        // upper-cased input; a null argument throws NullReferenceException here.
        string b = a.ToUpper();

        if (b == StringTable.amnu(-293430462))
        {
            return AlignmentKind.Center;
        }

        if (b == StringTable.amnu(-293059642))
        {
            return AlignmentKind.Inset;
        }

        if (b == StringTable.amnu(-293059622))
        {
            return AlignmentKind.Outset;
        }

        if (b == StringTable.amnu(-293059601))
        {
            return AlignmentKind.Left;
        }

        if (b == StringTable.amnu(-293059614))
        {
            return AlignmentKind.Right;
        }

        // Reached for any text matching none of the five entries, including an empty string.
        throw new ArgumentException();
    }

    protected override string FormatEnum(Enum a)
    {
        // Unboxing to AlignmentKind throws InvalidCastException for an Enum of another type, and
        // NullReferenceException for null, before the switch runs.
        switch ((AlignmentKind)a)
        {
            case AlignmentKind.Center:
                return StringTable.amnu(-292684448);
            case AlignmentKind.Inset:
                return StringTable.amnu(-292966553);
            case AlignmentKind.Outset:
                return StringTable.amnu(-292966533);
            case AlignmentKind.Left:
                return StringTable.amnu(-292735298);
            case AlignmentKind.Right:
                return StringTable.amnu(-292735311);
            default:
                throw new ArgumentException();
        }
    }
}
