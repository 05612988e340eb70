/// <summary>
/// Parameterless HasValue, Get and Clear methods around a value of type T_a.
/// </summary>
internal interface IGenericSource<T_a>
{
    global::System.Boolean HasValue();

    T_a Get();

    void Clear();
}
