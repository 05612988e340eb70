/*
 * Paragraph settings: a read-only indent, keep-together and keep-with-next switches, tab stops
 * typed as PdfTokenType, and an ordered run list read first, last or by index. Clone and CopyFrom
 * copy settings.
 */
using System.Xml.Serialization;

internal interface IParagraphSettings
{
    int GetIndent();

    bool IsKeepTogether();

    void SetKeepTogether(bool value);

    bool IsKeepWithNext();

    void SetKeepWithNext(bool value);

    PdfTokenType GetTabStops();

    void SetTabStops(PdfTokenType tabStops);

    void AddRun(IMetadataHolder run);

    IMetadataHolder GetFirstRun();

    IMetadataHolder GetLastRun();

    IMetadataHolder GetRunAt(int index);

    void Invert();

    /// <summary>
    /// Clone returns another settings object, while CopyFrom writes into this one from a source.
    /// </summary>
    IParagraphSettings Clone();

    void CopyFrom(IParagraphSettings source);
}
