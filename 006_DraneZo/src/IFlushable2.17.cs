/// <summary>
/// Single-method contract for pushing out any buffered work through Flush.
/// </summary>
internal interface IFlushable2 {
void Flush();
}
