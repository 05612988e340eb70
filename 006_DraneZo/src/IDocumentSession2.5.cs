/// <summary>
/// Session contract that mixes text tokenizing, key-value entries, prefix and suffix helpers,
/// naming, options, several state flags, a filter, an item list and a timestamp.
/// </summary>
internal interface IDocumentSession2 {
    /// <summary>
    /// Tokenize takes the text by ref, so an implementation may rewrite the caller's string while
    /// it splits that string in the given mode.
    /// </summary>
    System.Collections.Generic.List<string> Tokenize(ref string text, SessionTokenizer.TokenMode mode);
    void SetTokens(System.Collections.Generic.List<string> tokens);
    string Combine(string first, string second);
    void Clear();
    void AddEntry(string key, EntryValue value);
    string Prefix(string text, string prefix);
    string Suffix(string text, string suffix);
    string GetName();
    void SetName(string name);
    SessionOptions GetOptions();
    void SetOptions(SessionOptions options);
    bool IsOpen();
    void SetOpen(bool open);
    void SetEnabled(bool enabled);
    bool IsEnabled();
    /// <summary>
    /// Selected, dirty and hidden have setters only, so this contract offers no way to read them
    /// back.
    /// </summary>
    void SetSelected(bool selected);
    void SetDirty(bool dirty);
    void SetHidden(bool hidden);
    void SetFilter(SessionFilter filter);
    void Close();
    System.Collections.Generic.IList<SessionItem> GetItems();
    void AddItem(SessionItem item);
    string GetLabel();
    /// <summary>
    /// GetState returns an ICommandFactory.
    /// </summary>
    ICommandFactory GetState();
    void Assign(string key, System.Collections.Generic.List<string> values);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
    bool IsVisible();
    void SetVisible(bool visible);
    System.DateTime Timestamp();
    void SetTimestamp(System.DateTime timestamp);
    SessionStyle GetStyle();
}
