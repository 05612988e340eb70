/// <summary>
/// COM-visible writer of entries tied to a control or data object. Every method except WriteRaw
/// ends with an IPageMetrics argument. WriteEntry and WriteObject take a control object, while
/// WriteNamed through WriteMultiline take a data object followed by text.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
internal interface ILogWriter : ras
{
    void WriteEntry(object controlObject, int x, int y, int index, IPageMetrics moveId);
    void WriteObject(object controlObject, IPageMetrics imgMoveId);
    void WriteNamed(object cmDataObject, string text, int x, int y, IPageMetrics moveId);
    void WriteValue(object cmDataObject, string text, int y, IPageMetrics moveId);
    void WriteFlagged(object cmDataObject, string text, int lvl, bool link, bool addLevel, IPageMetrics moveId);
    /// <summary>
    /// Widest form, taking text, a url, a level, and both a highlight flag and an add-level flag.
    /// </summary>
    void WriteDetailed(object cmDataObject, string text, string url, int lvl, bool boldHighlight, bool addLevel, IPageMetrics moveId);
    void WritePair(object cmDataObject, string text, string url, IPageMetrics moveId);
    void WriteBoolean(object cmDataObject, string text, bool arrow, IPageMetrics moveId);
    void WriteTagged(object cmDataObject, string text, IPageMetrics moveId);
    void WriteMultiline(object cmDataObject, string text, string multiLines, IPageMetrics moveId);
    void WriteRaw(object controlObject);
}
