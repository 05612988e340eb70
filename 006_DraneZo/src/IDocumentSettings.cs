/// <summary>
/// Settings store with string lookup that falls back to a supplied default. ResolveSetting takes
/// the name by ref, so a call may change the caller's name. Base path, collection, item list,
/// enabled, read-only, dirty, locked and timestamp each have paired getters and setters. Caching,
/// compression, encryption and format can only be set. Reload and Commit move state between the
/// store and its backing.
/// </summary>
internal interface IDocumentSettings {
    System.Collections.Generic.List<string> ResolveSetting(ref string name, vhm.vho kind);
    void SetNames(System.Collections.Generic.List<string> names);
    string GetSetting(string name, string defaultValue);
    void Reload();
    void SetValue(string name, acm value);
    string GetPrefix(string name, string separator);
    string GetSuffix(string name, string separator);
    string GetBasePath();
    void SetBasePath(string path);
    tnv GetCollection();
    void SetCollection(tnv collection);
    bool IsEnabled();
    void SetEnabled(bool value);
    void SetCaching(bool value);
    bool IsReadOnly();
    void SetReadOnly(bool value);
    void SetCompressed(bool value);
    void SetEncrypted(bool value);
    void SetFormat(selmelor format);
    void Commit();
    System.Collections.Generic.IList<aadt> GetItems();
    void AddItem(aadt item);
    string GetPath();
    IEvaluator GetEvaluator();
    void SetList(string name, System.Collections.Generic.List<string> values);
    bool IsDirty();
    void SetDirty(bool value);
    bool IsLocked();
    void SetLocked(bool value);
    System.DateTime GetTimestamp();
    void SetTimestamp(System.DateTime timestamp);
    ndh GetOwner();
}
