/// <summary>
/// URL classification result, with zero reserved for Error.
/// </summary>
internal enum UrlKind
{
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2
}
