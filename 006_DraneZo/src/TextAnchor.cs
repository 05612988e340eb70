/// <summary>
/// Zero is Start, so an unset value anchors text at the start.
/// </summary>
internal enum TextAnchor : int {
    Start = 0,
    Middle = 1,
    End = 2
}
