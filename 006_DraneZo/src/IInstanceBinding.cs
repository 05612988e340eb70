/// <summary>
/// Lets a binding stand in place of a registration type that is constrained to derive from T.
/// </summary>
internal interface IInstanceBinding<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}
