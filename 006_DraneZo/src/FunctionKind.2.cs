/// <summary>
/// Four function kinds, numbered 0 to 3; Normal is zero and so is the default value.
/// </summary>
internal enum FunctionKind : int {
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}
