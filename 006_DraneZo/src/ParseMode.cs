/// <summary>
/// Three parse modes: normal (0), strict (1) and lenient (2).
/// </summary>
internal enum ParseMode
{
    Normal = 0,
    Strict = 1,
    Lenient = 2,
}
