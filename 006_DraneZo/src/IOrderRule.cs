/// <summary>
/// Places a registration instead of, before or after another type constrained to T, or on top or at
/// the bottom.
/// </summary>
internal interface IOrderRule<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
    void Before<TRegistrationType>() where TRegistrationType : T;
    void After<TRegistrationType>() where TRegistrationType : T;
    void OnTop();
    void OnBottom();
}
