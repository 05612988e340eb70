/// <summary>
/// Numbers four function kinds from 0 to 3, and Normal is the default. AsyncGenerator's value 3
/// equals Async (1) OR Generator (2), though the enum carries no Flags attribute.
/// </summary>
internal enum FunctionKind
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}
