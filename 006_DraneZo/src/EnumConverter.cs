/*
 * Converts two enums to and from their string names. Each to-name method maps an enum value to a
 * name decoded by StringDecoder2. Each parse method compares the input against those decoded names
 * in a fixed order and returns on the first match. The strings are decoded again on each call, so
 * neither converter keeps state or needs setup.
 */
using System;

internal static class EnumConverter
{
    /// <summary>
    /// Start, Center and End map to their decoded names and None yields null. Any other value, such
    /// as an integer cast to the enum, throws ArgumentException.
    /// </summary>
    public static string ToModeName(ReferenceSet.Alignment mode)
    {
        string result;
        switch (mode)
        {
            case ReferenceSet.Alignment.Start:
                result = StringDecoder2.GetString(1580671747);
                break;
            case ReferenceSet.Alignment.Center:
                result = StringDecoder2.GetString(1580719199);
                break;
            case ReferenceSet.Alignment.End:
                result = StringDecoder2.GetString(1580296718);
                break;
            case ReferenceSet.Alignment.None:
                result = null;
                break;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
        return result;
    }

    /// <summary>
    /// Compares the input exactly against Start, Center, End and None in that order and stops at
    /// the first equal name. None is matched by its own decoded string, not by the null that
    /// ToModeName returns for it.
    /// </summary>
    public static bool TryParseMode(string name, out ReferenceSet.Alignment mode)
    {
        if (name == StringDecoder2.GetString(1580671747))
        {
            mode = ReferenceSet.Alignment.Start;
            return true;
        }
        if (name == StringDecoder2.GetString(1580719199))
        {
            mode = ReferenceSet.Alignment.Center;
            return true;
        }
        if (name == StringDecoder2.GetString(1580296718))
        {
            mode = ReferenceSet.Alignment.End;
            return true;
        }
        if (name == StringDecoder2.GetString(1580666726))
        {
            mode = ReferenceSet.Alignment.None;
            return true;
        }
        // The out parameter must be assigned even on failure, so Start is the fallback; callers
        // have to check the return value before using mode.
        mode = ReferenceSet.Alignment.Start;
        return false;
    }

    /// <summary>
    /// Only the input is lowercased; each comparison after that is still exact. A null name throws
    /// NullReferenceException at ToLower instead of returning false.
    /// </summary>
    public static bool TryParseModeIgnoreCase(string name, out ReferenceSet.Alignment mode)
    {
        // ToLower follows the current culture, so the lowered form can depend on the thread's
        // culture settings.
        string lower = name.ToLower();
        if (lower == StringDecoder2.GetString(1580671747))
        {
            mode = ReferenceSet.Alignment.Start;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580719199))
        {
            mode = ReferenceSet.Alignment.Center;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580296718))
        {
            mode = ReferenceSet.Alignment.End;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            mode = ReferenceSet.Alignment.None;
            return true;
        }
        mode = ReferenceSet.Alignment.Start;
        return false;
    }
}

internal static class KindConverter12
{
    /// <summary>
    /// Uses the same scheme as ToModeName: three named values map to decoded names, None maps to
    /// null, and any other value throws ArgumentException.
    /// </summary>
    public static string ToKindName(ConfigurationOptions.LevelKind kind)
    {
        string result;
        switch (kind)
        {
            case ConfigurationOptions.LevelKind.First:
                result = StringDecoder2.GetString(1580410415);
                break;
            case ConfigurationOptions.LevelKind.Second:
                result = StringDecoder2.GetString(1580301754);
                break;
            case ConfigurationOptions.LevelKind.Third:
                result = StringDecoder2.GetString(1580301387);
                break;
            case ConfigurationOptions.LevelKind.None:
                result = null;
                break;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
        return result;
    }

    /// <summary>
    /// Parses by exact comparison in the order First, Second, Third, None. With no match, kind is
    /// set to First and the method returns false.
    /// </summary>
    public static bool TryParseKind(string name, out ConfigurationOptions.LevelKind kind)
    {
        if (name == StringDecoder2.GetString(1580410415))
        {
            kind = ConfigurationOptions.LevelKind.First;
            return true;
        }
        if (name == StringDecoder2.GetString(1580301754))
        {
            kind = ConfigurationOptions.LevelKind.Second;
            return true;
        }
        if (name == StringDecoder2.GetString(1580301387))
        {
            kind = ConfigurationOptions.LevelKind.Third;
            return true;
        }
        if (name == StringDecoder2.GetString(1580666726))
        {
            kind = ConfigurationOptions.LevelKind.None;
            return true;
        }
        kind = ConfigurationOptions.LevelKind.First;
        return false;
    }

    /// <summary>
    /// Lowercases the input before comparing. Second and Third are compared against decoded strings
    /// with different ids from those used in TryParseKind and ToKindName.
    /// </summary>
    public static bool TryParseKindIgnoreCase(string name, out ConfigurationOptions.LevelKind kind)
    {
        string lower = name.ToLower();
        if (lower == StringDecoder2.GetString(1580410415))
        {
            kind = ConfigurationOptions.LevelKind.First;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580301400))
        {
            kind = ConfigurationOptions.LevelKind.Second;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580301417))
        {
            kind = ConfigurationOptions.LevelKind.Third;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            kind = ConfigurationOptions.LevelKind.None;
            return true;
        }
        kind = ConfigurationOptions.LevelKind.First;
        return false;
    }
}
