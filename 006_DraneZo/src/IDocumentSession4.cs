/// <summary>
/// Document session that splits a path into a list of paths according to a load mode; because the
/// path is passed by ref, the caller's string can change during the call. It combines relative
/// paths with a base path, subscribes callbacks to named events, and resolves attributes and names.
/// It also holds a configuration, a handler, conversion sources, aliases, title, timestamp and
/// statistics. Strict, compressed, embedding and tagged switches can be read and set, while
/// caching, logging and validation can only be set. Reset and Close end its use.
/// </summary>
internal interface IDocumentSession4 {
    System.Collections.Generic.List<string> SplitPaths(ref string path, SessionLoader.LoadMode mode);
    void SetPaths(System.Collections.Generic.List<string> paths);
    string Combine(string basePath, string relativePath);
    void Close();
    void Subscribe(string eventName, EventCallback callback);
    string GetAttribute(string element, string name);
    string Resolve(string name, string context);
    string GetBasePath();
    void SetBasePath(string path);
    SessionConfig GetConfig();
    void SetConfig(SessionConfig config);
    bool IsStrict();
    void SetStrict(bool strict);
    void SetCaching(bool caching);
    bool IsCompressed();
    void SetCompressed(bool compressed);
    void SetLogging(bool logging);
    void SetValidation(bool validation);
    void SetHandler(SessionHandler handler);
    void Reset();
    System.Collections.Generic.IList<ConversionSource> GetSources();
    void AddSource(ConversionSource source);
    string GetTitle();
    IEventTransformer GetEventTransformer();
    void RegisterAliases(string name, System.Collections.Generic.List<string> aliases);
    bool IsEmbedding();
    void SetEmbedding(bool embedding);
    bool IsTagged();
    void SetTagged(bool tagged);
    System.DateTime GetTimestamp();
    void SetTimestamp(System.DateTime timestamp);
    SessionStatistics GetStatistics();
}
