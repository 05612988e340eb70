/// <summary>
/// Lists three parse modes, and Error is zero and therefore the default value.
/// </summary>
internal enum ParseMode
{
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2,
}
