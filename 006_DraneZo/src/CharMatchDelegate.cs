/// <summary>
/// Signature for a predicate that takes a string and a character and returns a bool.
/// </summary>
internal delegate bool CharMatchDelegate(string p0, char p1);
