/// <summary>
/// Sets a text writer's enabled, hidden, level and attribute state, and provides Write, Clear and
/// Flush.
/// </summary>
internal interface IWriterState
{
    void SetEnabled(bool enabled);
    void SetAttribute(string name, string value);
    void SetLevel(int level);
    void Write(string text);
    void Clear();
    void SetHidden(bool hidden);
    void Flush();
}
