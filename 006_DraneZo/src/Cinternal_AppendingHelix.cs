/// <summary>
/// Callback that gets a long start, a long end and the text, and returns a bool.
/// </summary>
internal delegate bool MatchHandler(long start, long end, string text);
