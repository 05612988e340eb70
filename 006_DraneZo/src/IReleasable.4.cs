/// <summary>
/// Generic contract limited to reference types, with one parameterless Release.
/// </summary>
internal interface IReleasable<T0> where T0 : class
{
    void Release();
}
