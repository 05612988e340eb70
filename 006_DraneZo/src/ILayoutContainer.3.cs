/// <summary>
/// COM-visible container exposing a document, pages, links and forms. It holds qhf items that can
/// be added, registered with a wtz, found by an sjl, enumerated, or taken first. Separate
/// enumerations return wbk entries and oex marks.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementKind((ApiLevel)1)]
internal interface ILayoutContainer
{
    liv GetDocument();
    kmy GetPages();
    mce GetLinks();
    clx GetForms();
    qhf Find(sjl p0);
    System.Collections.Generic.IEnumerable<qhf> GetAll();
    qhf GetFirst();
    void Add(qhf p0);
    void Register(qhf p0, wtz p1);
    void Register(wtz p0);
    System.Collections.Generic.IEnumerable<wbk> GetEntries();
    System.Collections.Generic.IEnumerable<oex> GetMarks();
}
