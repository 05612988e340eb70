/// <summary>
/// Contract for an editable document-like object. It parses text into lines and writes lines back,
/// replaces or combines strings, and reads or sets its text and selection. It also keeps a list of
/// items and a timestamp. Getter and setter pairs cover the dirty, read-only, locked and
/// enabled-flag states.
/// </summary>
internal interface IDocumentEditor
{
    /// <summary>
    /// The text argument is passed by ref, so an implementation can replace the caller's string
    /// while splitting it into the returned lines.
    /// </summary>
    System.Collections.Generic.List<string> ParseLines(ref string text, LengthParser.ssr mode);
    void WriteLines(System.Collections.Generic.List<string> lines);
    string Replace(string oldValue, string newValue);
    void Save();
    void Register(string name, xui value);
    string Concatenate(string first, string second);
    string Join(string first, string second);
    string GetText();
    void SetText(string text);
    tbd GetSelection();
    void SetSelection(tbd selection);
    bool IsDirty();
    void SetDirty(bool value);
    void SetReadOnly(bool value);
    bool IsReadOnly();
    void SetVisible(bool value);
    void SetEnabled(bool value);
    void SetSelected(bool value);
    void SetStyle(ResolveKey style);
    void Reset();
    System.Collections.Generic.IList<Element4> GetItems();
    void AddItem(Element4 item);
    string GetName();
    IFactory2 GetOptions();
    void Assign(string name, System.Collections.Generic.List<string> values);
    bool IsEnabledFlag();
    void SetFlag(bool value);
    bool IsLocked();
    void SetLocked(bool value);
    System.DateTime GetTimestamp();
    void SetTimestamp(System.DateTime timestamp);
    rum GetState();
}
