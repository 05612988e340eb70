/// <summary>
/// Page layout that carries a style sheet: its data, rule list, owner, disabled flag and media
/// list. Most of these are settable, and the whole object can be cloned.
/// </summary>
internal interface IStyleSheetHost2 : IPageLayout
{
    StyleSheetData GetSheet();
    void SetSheet(StyleSheetData sheet);
    CssRuleList GetRules();
    StyleSheetOwner GetOwner();
    void SetOwner(StyleSheetOwner owner);
    bool IsDisabled();
    void SetDisabled(bool disabled);
    MediaList GetMedia();
    void SetMedia(MediaList media);
    IStyleSheetHost2 Clone();
}
