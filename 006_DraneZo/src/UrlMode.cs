/// <summary>
/// URL modes backed by int: Error 0, RelativeOrAbsolute 1 and Bare 2.
/// </summary>
internal enum UrlMode : int
{
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2,
}
