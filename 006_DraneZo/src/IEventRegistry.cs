/// <summary>
/// Declares subscribing and unsubscribing an EventHandlerRef.
/// </summary>
internal interface IEventRegistry {
    void Subscribe(EventHandlerRef handler);

    void Unsubscribe(EventHandlerRef handler);
}
