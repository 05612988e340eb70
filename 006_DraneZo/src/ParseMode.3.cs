/// <summary>
/// Three parse modes numbered from zero, so an unset value defaults to Error.
/// </summary>
enum ParseMode
{
    Error,
    RelativeOrAbsolute,
    Bare,
}
