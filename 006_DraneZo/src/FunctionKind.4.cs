/// <summary>
/// Distinguishes plain, async, generator and async generator functions, with Normal as the zero
/// default.
/// </summary>
internal enum FunctionKind {
    Normal,
    Async,
    Generator,
    AsyncGenerator
}
