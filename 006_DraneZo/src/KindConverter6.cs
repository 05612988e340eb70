using System;

/// <summary>
/// Converts resource kinds to and from their names, using decoded strings for both directions.
/// There is one exact and one case-insensitive parse.
/// </summary>
internal static class KindConverter6
{
    /// <summary>
    /// None maps to null here, while the parse methods match None against a separate string. Any
    /// unlisted enum value throws ArgumentException.
    /// </summary>
    public static string ModeToName(ConfigResourceItem.ResourceKind kind) =>
        kind switch
        {
            ConfigResourceItem.ResourceKind.Inline => StringDecoder2.GetString(1580296266),
            ConfigResourceItem.ResourceKind.File => StringDecoder2.GetString(1580456777),
            ConfigResourceItem.ResourceKind.Url => StringDecoder2.GetString(1580668665),
            ConfigResourceItem.ResourceKind.None => null,
            _ => throw new ArgumentException(StringDecoder2.GetString(1580446610)),
        };

    /// <summary>
    /// Tests each name in a fixed order and stops at the first match. If nothing matches, the
    /// method returns false and kind is set to Inline, the same value as a real Inline match.
    /// Callers must check the return value.
    /// </summary>
    public static bool TryParseMode(string name, out ConfigResourceItem.ResourceKind kind)
    {
        if (name == StringDecoder2.GetString(1580296266))
        {
            kind = ConfigResourceItem.ResourceKind.Inline;
            return true;
        }
        else if (name == StringDecoder2.GetString(1580456777))
        {
            kind = ConfigResourceItem.ResourceKind.File;
            return true;
        }
        else if (name == StringDecoder2.GetString(1580668665))
        {
            kind = ConfigResourceItem.ResourceKind.Url;
            return true;
        }
        else if (name == StringDecoder2.GetString(1580666726))
        {
            kind = ConfigResourceItem.ResourceKind.None;
            return true;
        }
        else
        {
            kind = ConfigResourceItem.ResourceKind.Inline;
            return false;
        }
    }

    /// <summary>
    /// ToLower uses the current culture and throws on a null name. The lowered name is compared to
    /// the same decoded strings, so only those strings that are lower-case can ever match. A failed
    /// match gives false and Inline, as in TryParseMode.
    /// </summary>
    public static bool TryParseModeIgnoreCase(string name, out ConfigResourceItem.ResourceKind kind)
    {
        switch (name.ToLower())
        {
            case var lower when lower == StringDecoder2.GetString(1580296266):
                kind = ConfigResourceItem.ResourceKind.Inline;
                return true;
            case var lower when lower == StringDecoder2.GetString(1580456777):
                kind = ConfigResourceItem.ResourceKind.File;
                return true;
            case var lower when lower == StringDecoder2.GetString(1580668665):
                kind = ConfigResourceItem.ResourceKind.Url;
                return true;
            case var lower when lower == StringDecoder2.GetString(1580666726):
                kind = ConfigResourceItem.ResourceKind.None;
                return true;
            default:
                kind = ConfigResourceItem.ResourceKind.Inline;
                return false;
        }
    }
}
