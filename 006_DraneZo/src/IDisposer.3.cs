/// <summary>
/// Declares a parameterless Dispose; T_a is restricted to reference types.
/// </summary>
internal interface IDisposer<T_a>
where T_a : class
{
    void Dispose();
}
