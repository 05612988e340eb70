/// <summary>
/// Constrains T to reference types, while Invoke itself neither takes nor returns a T.
/// </summary>
internal interface IFlagBase<T> where T : class
{
    void Invoke();
}
