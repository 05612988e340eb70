/// <summary>
/// Token holding its text, start, symbol char, line, column and kind string.
/// </summary>
internal sealed class Token { public string Text; public int Start; public char Symbol; public int Line; public int Column; public string Kind; }
