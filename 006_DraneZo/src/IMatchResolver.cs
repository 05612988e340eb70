/// <summary>
/// Tries to match a pattern or object in a parse context, returning success and giving a
/// PatternMatch that IsMatched can test; TryMatchRef takes the caller's match by ref.
/// </summary>
internal interface IMatchResolver
{
    bool TryMatch(ParseContext context, qxd pattern, out PatternMatch match);

    bool TryMatchRef(ParseContext context, qxd pattern, ref PatternMatch match);

    bool TryMatchObject(ParseContext context, object value, out PatternMatch match);

    bool IsMatched(PatternMatch match);
}
