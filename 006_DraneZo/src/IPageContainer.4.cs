/// <summary>
/// Script-visible page collection that exposes catalog, resources, outline and info, plus
/// enumerations of annotations and actions. Pages are looked up by wna key, enumerated, or taken as
/// current; AddPage takes a djg, and InsertPage takes either a djg with a vyo reference or a vyo
/// alone.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[pmt((kar)1)]
internal interface IPageContainer
{
    zqp GetCatalog();
    pna GetResources();
    zae GetOutline();
    aadf GetInfo();
    djg GetPage(wna key);
    System.Collections.Generic.IEnumerable<djg> GetPages();
    djg GetCurrentPage();
    void AddPage(djg value);
    void InsertPage(djg value, vyo reference);
    void InsertPage(vyo value);
    System.Collections.Generic.IEnumerable<zmx> GetAnnotations();
    System.Collections.Generic.IEnumerable<ActionHandler> GetActions();
}
