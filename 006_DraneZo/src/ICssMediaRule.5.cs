/// <summary>
/// Script-exposed CSSMediaRule contract with a media list, nested rules, and index-based insertion
/// and deletion of rules. DomName attributes give the DOM member names, and InsertRule returns a
/// long.
/// </summary>
[Exposed]
[DomName("CSSMediaRule")]
[ComType(ExposureLevel.Full)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface ICssMediaRule : ICssParentRule
{
    [DomName("media")]
    IStringList Media { get; }
    [DomName("cssRules")]
    isr CssRules { get; }
    [DomName("insertRule")]
    long InsertRule(string rule, long index);
    [DomName("deleteRule")]
    void DeleteRule(long index);
}
