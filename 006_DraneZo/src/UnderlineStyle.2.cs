/// <summary>
/// Underline choices, stored as int: none, a single line or a double line.
/// </summary>
internal enum UnderlineStyle : int {
    No = 0,
    Single = 1,
    Double = 2,
}
