/// <summary>
/// Document context item that exposes cache info, stream options and a label that can be read and
/// set.
/// </summary>
internal interface IDisplayItem : IDocumentContext2
{
    CacheInfo GetCache();
    StreamHandle GetOptions();
    string GetLabel();
    void SetLabel(string label);
}
