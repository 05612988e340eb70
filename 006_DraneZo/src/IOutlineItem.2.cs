/// <summary>
/// Outline entry whose content, policy, options and enabled flag each have a getter and a setter.
/// It also has a read-only source and a link to a sibling item.
/// </summary>
internal interface IOutlineItem : IPairContainer
{
    IContentRef GetContent();
    void SetContent(IContentRef content);
    ISource GetSource();
    IPolicy GetPolicy();
    void SetPolicy(IPolicy policy);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    IOptions2 GetOptions();
    void SetOptions(IOptions2 options);
    IOutlineItem GetSibling();
}
