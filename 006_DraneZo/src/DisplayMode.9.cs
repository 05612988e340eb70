/// <summary>
/// A two-way choice between block and line display, valued zero and one.
/// </summary>
internal enum DisplayMode
{
    Block = 0,
    Line = 1
}
