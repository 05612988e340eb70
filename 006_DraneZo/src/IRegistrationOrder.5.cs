/// <summary>
/// Abstraction over registration type of a component
/// to enable Fluent Interface
/// </summary>
internal interface IRegistrationOrder<TComponent>
{
    /// <summary>
    /// Each placement names an existing registration type, which the constraint requires to derive
    /// from TComponent.
    /// </summary>
    void InsteadOf<TRegistrationType>() where TRegistrationType : TComponent;
    void Before<TRegistrationType>() where TRegistrationType : TComponent;
    void After<TRegistrationType>() where TRegistrationType : TComponent;
    void OnTop();
    void OnBottom();
}
