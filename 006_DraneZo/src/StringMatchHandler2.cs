/// <summary>
/// Callback that tests a string value against a pattern and returns the result.
/// </summary>
internal delegate bool StringMatchHandler2(string value, string pattern);
