/// <summary>
/// COM-visible, window-exposed view of a document's items. It offers getters for the document,
/// page, resources and info, lookup of a cen item by lkm position, and enumeration of items, zxm
/// entries and MessageHandler2 tags. Items can be inserted or added through ltu entries, and
/// removed.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.Window)]
internal interface IDocumentItems {
    ztf GetDocument();
    ygk GetPage();
    uqk GetResources();
    jau GetInfo();
    cen GetItemAt(lkm position);
    System.Collections.Generic.IEnumerable<cen> GetItems();
    cen GetCurrent();
    void Remove(cen item);
    void Insert(cen item, ltu entry);
    void Add(ltu entry);
    System.Collections.Generic.IEnumerable<zxm> GetEntries();
    System.Collections.Generic.IEnumerable<MessageHandler2> GetTags();
}
