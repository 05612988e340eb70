/// <summary>
/// Compares two strings through a delegate that returns true or false.
/// </summary>
internal delegate bool IStringComparer(string first, string second);
