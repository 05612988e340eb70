/// <summary>
/// Scriptable view exposing title, URL, sizing, index setting, value resolution, clearing, service
/// lookup, and an int indexer named ValueAt.
/// </summary>
internal interface IViewport : IScriptValueAccessor, fyg {
    object GetService<T>();
    string Resolve(string value);
    void Clear();
    void SetSize(int width, int height);
    string GetTitle();
    string GetUrl();
    void SetIndex(int index);
    [System.Runtime.CompilerServices.IndexerName("ValueAt")]
    object this[int index] { get; set; }
}
