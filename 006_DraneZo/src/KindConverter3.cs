/// <summary>
/// Maps Alignment6 values to and from fixed text names, with both exact and case-insensitive
/// parsing.
/// </summary>
internal static class KindConverter3 {
    /// <summary>
    /// Auto has no name and yields null; any value outside the four listed members throws an
    /// ArgumentException.
    /// </summary>
    public static string ToKindName(Alignment6 kind) {
        switch (kind) {
        case Alignment6.Start:
            return StringDecoder2.GetString(1580669769);
        case Alignment6.End:
            return StringDecoder2.GetString(1580725805);
        case Alignment6.Center:
            return StringDecoder2.GetString(1580719449);
        case Alignment6.Auto:
            return null;
        default:
            throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }
    /// <summary>
    /// Auto is parsed from its own string, while ToKindName returns null for Auto, so its output
    /// never parses back to Auto. When nothing matches, including a null text, kind is set to Start
    /// and false is returned, so callers must check the result and not the out value.
    /// </summary>
    public static bool TryParseKind(string text, out Alignment6 kind) {
        if (text == StringDecoder2.GetString(1580669769)) {
            kind = Alignment6.Start;
            return true;
        }
        if (text == StringDecoder2.GetString(1580725805)) {
            kind = Alignment6.End;
            return true;
        }
        if (text == StringDecoder2.GetString(1580719449)) {
            kind = Alignment6.Center;
            return true;
        }
        if (text == StringDecoder2.GetString(1580666726)) {
            kind = Alignment6.Auto;
            return true;
        }
        kind = Alignment6.Start;
        return false;
    }
    /// <summary>
    /// The input is lowercased with the current culture before the same comparisons, so only names
    /// stored in lowercase can match. A null text throws NullReferenceException here instead of
    /// returning false.
    /// </summary>
    public static bool TryParseKindIgnoreCase(string text, out Alignment6 kind) {
        string lowered = text.ToLower();
        if (lowered == StringDecoder2.GetString(1580669769)) {
            kind = Alignment6.Start;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580725805)) {
            kind = Alignment6.End;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580719449)) {
            kind = Alignment6.Center;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580666726)) {
            kind = Alignment6.Auto;
            return true;
        }
        kind = Alignment6.Start;
        return false;
    }
}
