/// <summary>
/// Flag bits for value kinds that combine with bitwise OR; None is zero.
/// </summary>
[System.Flags]
internal enum JsValueKind
{
    None = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
}
