/// <summary>
/// Generic step whose type argument must derive from or implement T.
/// </summary>
internal interface ITypeRedirect<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}
