/// <summary>
/// Callback given a long position, a long length and a message, returning a bool.
/// </summary>
internal delegate bool ValidationHandler(long position, long length, string message);
