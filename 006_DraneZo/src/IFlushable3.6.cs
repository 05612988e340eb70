/// <summary>
/// Single-method contract exposing a parameterless Flush.
/// </summary>
internal interface IFlushable3{void Flush();}
