/// <summary>
/// Block is zero, so a field left at its default reads as Block.
/// </summary>
internal enum DisplayMode
{
    Block,
    Line
}
