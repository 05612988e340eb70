/// <summary>
/// Places a registration relative to another T-derived registration type: instead of, before or
/// after it, or on top or bottom.
/// </summary>
internal interface IOrderable<T> {
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
    void Before<TRegistrationType>() where TRegistrationType : T;
    void After<TRegistrationType>() where TRegistrationType : T;
    void OnTop();
    void OnBottom();
}
