/// <summary>
/// Layout modes Block and Line, numbered 0 and 1, so the default is Block.
/// </summary>
internal enum LayoutMode
{
    Block,
    Line
}
