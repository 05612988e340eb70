/// <summary>
/// Two text directions; LeftToRight is zero, so it is the default value.
/// </summary>
internal enum TextDirection : int {
    LeftToRight = 0,
    RightToLeft = 1,
}
