/// <summary>
/// Collects text content items with a flag, adds or removes single items, and clears them all.
/// </summary>
internal interface IFileCollector
{
    void Collect(ITextContent p0, bool p1);
    void AddItem(ITextContent p0);
    void RemoveItem(ITextContent p0);
    void Clear();
}
