/// <summary>
/// Read-only accessors for a root, settings, item list, context, source and count.
/// </summary>
internal interface IDocumentSource3
{
    nze GetRoot();
    sif GetSettings();
    System.Collections.Generic.List<qtb> GetItems();
    ziw GetContext();
    aamo GetSource();
    int GetCount();
}
