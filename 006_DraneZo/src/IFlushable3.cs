/// <summary>
/// Single-method contract: Flush, with no arguments and no result.
/// </summary>
internal interface IFlushable3
{
void Flush();
}
