/// <summary>
/// Single Flush method that takes no arguments and returns nothing.
/// </summary>
internal interface IFlushable4 { void Flush(); }
