/// <summary>
/// Single boolean query contract; IsTypeOf takes no arguments and returns a flag.
/// </summary>
internal interface IBusyState
{
    bool IsTypeOf();
}
