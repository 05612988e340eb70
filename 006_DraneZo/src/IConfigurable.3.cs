/// <summary>
/// Paired operations that apply or remove configuration against a given IContextSink.
/// </summary>
internal interface IConfigurable {
    void ApplyConfig(IContextSink sink);
    void RemoveConfig(IContextSink sink);
}
