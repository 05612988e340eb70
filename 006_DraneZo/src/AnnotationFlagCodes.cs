/*
 * Converts AnnotationFlags values to decoded strings and back again. Each flag other than Default
 * has two strings, one from GetFlagName and one from GetFlagLabel, and ParseAnnotationFlags
 * accepts either of them. Default has only a name. In all three methods, input without a match
 * throws NotSupportedException with the same decoded message.
 */
using System;
using DraneZo.Annotations;

internal sealed class AnnotationFlagCodes
{
    /// <summary>
    /// Each of the eleven listed values has its own name, including Default; any value without its
    /// own case falls to the default branch and throws.
    /// </summary>
    public static string GetFlagName(AnnotationFlags flags)
    {
        switch (flags)
        {
            case AnnotationFlags.Default:
                return StringDecoder2.DecodeString(1580712385);
            case AnnotationFlags.Invisible:
                return StringDecoder2.DecodeString(1581219358);
            case AnnotationFlags.Hidden:
                return StringDecoder2.DecodeString(1581219374);
            case AnnotationFlags.Print:
                return StringDecoder2.DecodeString(1581219389);
            case AnnotationFlags.NoZoom:
                return StringDecoder2.DecodeString(1581219377);
            case AnnotationFlags.NoRotate:
                return StringDecoder2.DecodeString(1581219524);
            case AnnotationFlags.NoView:
                return StringDecoder2.DecodeString(1581219541);
            case AnnotationFlags.ReadOnly:
                return StringDecoder2.DecodeString(1581219560);
            case AnnotationFlags.Locked:
                return StringDecoder2.DecodeString(1581219577);
            case AnnotationFlags.ToggleNoView:
                return StringDecoder2.DecodeString(1581219468);
            case AnnotationFlags.LockedContents:
                return StringDecoder2.DecodeString(1581219481);
            default:
                throw new NotSupportedException(StringDecoder2.DecodeString(1581219492));
        }
    }

    /// <summary>
    /// There is no Default case here, so Default throws even though GetFlagName gives it a name.
    /// </summary>
    public static string GetFlagLabel(AnnotationFlags flags)
    {
        switch (flags)
        {
            case AnnotationFlags.Invisible:
                return StringDecoder2.DecodeString(1581218121);
            case AnnotationFlags.Hidden:
                return StringDecoder2.DecodeString(1580664456);
            case AnnotationFlags.Print:
                return StringDecoder2.DecodeString(1580720069);
            case AnnotationFlags.NoZoom:
                return StringDecoder2.DecodeString(1581218137);
            case AnnotationFlags.NoRotate:
                return StringDecoder2.DecodeString(1581218156);
            case AnnotationFlags.NoView:
                return StringDecoder2.DecodeString(1581218173);
            case AnnotationFlags.ReadOnly:
                return StringDecoder2.DecodeString(1580383467);
            case AnnotationFlags.Locked:
                return StringDecoder2.DecodeString(1580718831);
            case AnnotationFlags.ToggleNoView:
                return StringDecoder2.DecodeString(1581218160);
            case AnnotationFlags.LockedContents:
                return StringDecoder2.DecodeString(1581218077);
            default:
                throw new NotSupportedException(StringDecoder2.DecodeString(1581219492));
        }
    }

    /// <summary>
    /// Tests the text against decoded strings in order, using ordinal case-sensitive equality, and
    /// returns the first flag that matches. The strings are decoded again on every test, so text
    /// that matches nothing decodes all twenty-one before throwing.
    /// </summary>
    public static AnnotationFlags ParseAnnotationFlags(string text)
    {
        // Default is matched only by the string that GetFlagName returns for it.
        if (text == StringDecoder2.DecodeString(1580712385))
        {
            return AnnotationFlags.Default;
        }
        // Each pair tests the string GetFlagName returns for a flag and the string GetFlagLabel
        // returns for the same flag.
        if (text == StringDecoder2.DecodeString(1581219358) || text == StringDecoder2.DecodeString(1581218121))
        {
            return AnnotationFlags.Invisible;
        }
        if (text == StringDecoder2.DecodeString(1581219374) || text == StringDecoder2.DecodeString(1580664456))
        {
            return AnnotationFlags.Hidden;
        }
        if (text == StringDecoder2.DecodeString(1581219389) || text == StringDecoder2.DecodeString(1580720069))
        {
            return AnnotationFlags.Print;
        }
        if (text == StringDecoder2.DecodeString(1581219377) || text == StringDecoder2.DecodeString(1581218137))
        {
            return AnnotationFlags.NoZoom;
        }
        if (text == StringDecoder2.DecodeString(1581219524) || text == StringDecoder2.DecodeString(1581218156))
        {
            return AnnotationFlags.NoRotate;
        }
        if (text == StringDecoder2.DecodeString(1581219541) || text == StringDecoder2.DecodeString(1581218173))
        {
            return AnnotationFlags.NoView;
        }
        if (text == StringDecoder2.DecodeString(1581219560) || text == StringDecoder2.DecodeString(1580383467))
        {
            return AnnotationFlags.ReadOnly;
        }
        if (text == StringDecoder2.DecodeString(1581219577) || text == StringDecoder2.DecodeString(1580718831))
        {
            return AnnotationFlags.Locked;
        }
        if (text == StringDecoder2.DecodeString(1581219468) || text == StringDecoder2.DecodeString(1581218160))
        {
            return AnnotationFlags.ToggleNoView;
        }
        if (text == StringDecoder2.DecodeString(1581219481) || text == StringDecoder2.DecodeString(1581218077))
        {
            return AnnotationFlags.LockedContents;
        }
        // Reached by null and by any text that matched none of the tests above.
        throw new NotSupportedException(StringDecoder2.DecodeString(1581219492));
    }
}
