/// <summary>
/// Three URL classifications: error (0), relative-or-absolute (1) and bare (2).
/// </summary>
internal enum UrlKind
{
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2,
}
