/// <summary>
/// Node contract combining IInjectable and IConfigurable2 with creation, text formatting,
/// preparation, sizing, naming, titling, depth and an integer-indexed object indexer.
/// </summary>
internal interface IDocumentNode2 : IInjectable, IConfigurable2
{
    object Create<T>();
    string Format(string text);
    void Prepare();
    void Resize(int width, int height);
    string GetName();
    string GetTitle();
    void SetDepth(int depth);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    object this[int index] { get; set; }
}
