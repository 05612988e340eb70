/// <summary>
/// Three int-backed block kinds; Any is zero, so it is the default value.
/// </summary>
internal enum BlockType : int
{
    Any = 0,
    Block = 1,
    Flow = 2,
}
