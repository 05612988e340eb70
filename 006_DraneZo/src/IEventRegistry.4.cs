/// <summary>
/// Keeps handlers and listeners of one formatter type, each with add and remove, and returns text
/// by start and length.
/// </summary>
interface IEventRegistry {
    void AddHandler(IValueFormatter2 handler);

    void RemoveHandler(IValueFormatter2 handler);

    void AddListener(IValueFormatter2 listener);

    void RemoveListener(IValueFormatter2 listener);

    string GetText(int start, int length);
}
