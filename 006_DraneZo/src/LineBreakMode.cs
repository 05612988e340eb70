/// <summary>
/// Three line-break modes with explicit values from 0 to 2: Any, Block and Flow.
/// </summary>
internal enum LineBreakMode
{
    Any = 0,
    Block = 1,
    Flow = 2,
}
