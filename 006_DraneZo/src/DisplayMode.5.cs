/// <summary>
/// Three display modes, with Any as the zero default value.
/// </summary>
internal enum DisplayMode : int
{
    Any = 0,
    Block = 1,
    Flow = 2,
}
