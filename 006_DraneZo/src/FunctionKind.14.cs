/// <summary>
/// Function flavours: plain, async, generator or async generator, with Normal as the default zero.
/// </summary>
enum FunctionKind
{
    Normal,
    Async,
    Generator,
    AsyncGenerator
}
