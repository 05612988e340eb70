/// <summary>
/// Link classification in which Error is the zero value, and so also default(LinkKind).
/// </summary>
internal enum LinkKind : int
{
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2,
}
