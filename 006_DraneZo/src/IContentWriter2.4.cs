/// <summary>
/// Writes content items as a batch with options or one block at a time, and exposes Flush and
/// Close.
/// </summary>
internal interface IContentWriter2
{
    void WriteItems(System.Collections.Generic.List<ContentItem> items, WriteOptions options);
    void WriteItem(ContentBlock block);
    void Flush();
    void Close();
}
