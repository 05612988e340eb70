/*
 * Maps PolyIntent values to and from strings held in the string table. GetPolyIntentName and
 * GetPolyIntentLabel each return one string per defined intent, return null for Undefined, and
 * throw NotSupportedException for any other value. ParsePolyIntent accepts strings from either
 * method, so both names and labels parse back to their intent. Anything it does not recognise
 * becomes Undefined.
 */
using System;
using DraneZo.Annotations;

internal sealed class PolyIntentConverter
{
    public static string GetPolyIntentName(PolyIntent intent)
    {
        switch (intent)
        {
            case PolyIntent.Undefined:
                return null;
            case PolyIntent.PolygonCloud:
                return StringTable5.Lookup(-844180465);
            case PolyIntent.PolyLineDimension:
                return StringTable5.Lookup(-844180452);
            case PolyIntent.PolygonDimension:
                return StringTable5.Lookup(-844180428);
            default:
                throw new NotSupportedException(StringTable5.Lookup(-844188936));
        }
    }

    public static string GetPolyIntentLabel(PolyIntent intent)
    {
        switch (intent)
        {
            case PolyIntent.Undefined:
                return null;
            // PolygonCloud shares its string with GetPolyIntentName, while the two dimension
            // intents use different strings here.
            case PolyIntent.PolygonCloud:
                return StringTable5.Lookup(-844180465);
            case PolyIntent.PolyLineDimension:
                return StringTable5.Lookup(-844180275);
            case PolyIntent.PolygonDimension:
                return StringTable5.Lookup(-844180252);
            default:
                throw new NotSupportedException(StringTable5.Lookup(-844188936));
        }
    }

    public static PolyIntent ParsePolyIntent(string value)
    {
        // String == is an exact, case-sensitive ordinal comparison.
        if (value == StringTable5.Lookup(-844180465))
            return PolyIntent.PolygonCloud;
        if (value == StringTable5.Lookup(-844180452) || value == StringTable5.Lookup(-844180275))
            return PolyIntent.PolyLineDimension;
        if (value == StringTable5.Lookup(-844180428) || value == StringTable5.Lookup(-844180252))
            return PolyIntent.PolygonDimension;
        return PolyIntent.Undefined;
    }
}
