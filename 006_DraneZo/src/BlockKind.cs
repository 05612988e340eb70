/// <summary>
/// Three block kinds coded 0 to 2; Any is zero and so the default value.
/// </summary>
internal enum BlockKind
{
    Any = 0,
    Block = 1,
    Flow = 2,
}
