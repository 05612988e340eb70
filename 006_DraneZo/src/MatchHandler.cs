/// <summary>
/// Callback given a long position, a long length and text, returning a bool.
/// </summary>
internal delegate bool MatchHandler(long position, long length, string text);
