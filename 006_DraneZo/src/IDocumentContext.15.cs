/// <summary>
/// Getter-only view of a document's parent, owner, items, settings and resources, plus read-only,
/// loaded, modified and tagged flags.
/// </summary>
internal interface IDocumentContext
{
    vtt GetParent();
    aaqu GetOwner();
    swn<yom> GetItems();
    plc GetSettings();
    bool IsReadOnly();
    bool IsLoaded();
    bool IsModified();
    bool IsTagged();
    ktg GetResources();
}
