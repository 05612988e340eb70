/// <summary>
/// Single-method contract whose Run method takes no arguments and returns nothing.
/// </summary>
internal interface IFlushable
{
    void Run();
}
