/// <summary>
/// Declares setters for enabled state, name and value pairs, index, name and flag, plus two reset
/// calls.
/// </summary>
interface IDocumentSettings {
    void SetEnabled(bool enabled);

    void SetNameValue(string name, string value);

    void SetIndex(int index);

    void SetName(string name);

    void Reset();

    void SetFlag(bool flag);

    void ClearState();
}
