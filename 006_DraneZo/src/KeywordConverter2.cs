/*
 * Converts between ComponentDescriptor.LayoutMode values and decoded keyword strings in both
 * directions. ToKeyword goes from mode to text, while TryParse and TryParseIgnoreCase go from text
 * to mode using the same keywords.
 */
using System;

internal static class KeywordConverter2

{

    public static string ToKeyword(ComponentDescriptor.LayoutMode path_Data_Type)

    {

        switch (path_Data_Type)

        {

            case ComponentDescriptor.LayoutMode.MoveTo:

                return StringDecoder2.GetString(1580699529);

            case ComponentDescriptor.LayoutMode.LineTo:

                return StringDecoder2.GetString(1580571950);

            case ComponentDescriptor.LayoutMode.CurveTo:

                return StringDecoder2.GetString(1580725805);

            case ComponentDescriptor.LayoutMode.ClosePath:

                // ClosePath has no keyword here, so callers get null rather than text, even though
                // TryParse recognizes a separate string for ClosePath.
                return null;

            default:

                // Any mode other than the four named ones is rejected with ArgumentException.
                throw new ArgumentException(StringDecoder2.GetString(1580446610));

        }

    }

    public static bool TryParse(string value, out ComponentDescriptor.LayoutMode pathDataType)

    {

        // String == compares ordinally and case-sensitively; a null value matches nothing and ends
        // with false.
        if (value == StringDecoder2.GetString(1580699529))

        {

            pathDataType = ComponentDescriptor.LayoutMode.MoveTo;

            return true;

        }

        if (value == StringDecoder2.GetString(1580571950))

        {

            pathDataType = ComponentDescriptor.LayoutMode.LineTo;

            return true;

        }

        if (value == StringDecoder2.GetString(1580725805))

        {

            pathDataType = ComponentDescriptor.LayoutMode.CurveTo;

            return true;

        }

        if (value == StringDecoder2.GetString(1580666726))

        {

            pathDataType = ComponentDescriptor.LayoutMode.ClosePath;

            return true;

        }

        // On failure the out value is set to MoveTo, so callers must check the return value rather
        // than the mode.
        pathDataType = ComponentDescriptor.LayoutMode.MoveTo;

        return false;

    }

    public static bool TryParseIgnoreCase(string path, out ComponentDescriptor.LayoutMode pathDataType)

    {

        // Lowercases with the current culture before the same four comparisons; a null path throws
        // here instead of returning false.
        string lowered = path.ToLower();

        if (lowered == StringDecoder2.GetString(1580699529))

        {

            pathDataType = ComponentDescriptor.LayoutMode.MoveTo;

            return true;

        }

        if (lowered == StringDecoder2.GetString(1580571950))

        {

            pathDataType = ComponentDescriptor.LayoutMode.LineTo;

            return true;

        }

        if (lowered == StringDecoder2.GetString(1580725805))

        {

            pathDataType = ComponentDescriptor.LayoutMode.CurveTo;

            return true;

        }

        if (lowered == StringDecoder2.GetString(1580666726))

        {

            pathDataType = ComponentDescriptor.LayoutMode.ClosePath;

            return true;

        }

        pathDataType = ComponentDescriptor.LayoutMode.MoveTo;

        return false;

    }

}
