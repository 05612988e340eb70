/// <summary>
/// View configuration with get/set pairs for header, footer, enabled and locked flags, theme and
/// title, and a layout typed as ITextRenderer.
/// </summary>
internal interface IViewSettings
{
    HeaderInfo GetHeader();
    void SetHeader(HeaderInfo header);
    FooterInfo GetFooter();
    void SetFooter(FooterInfo footer);
    bool GetIsEnabled();
    void SetIsEnabled(bool value);
    ITextRenderer GetLayout();
    void SetLayout(ITextRenderer layout);
    bool GetIsLocked();
    void SetIsLocked(bool value);
    ThemeInfo GetTheme();
    void SetTheme(ThemeInfo theme);
    string GetTitle();
    void SetTitle(string title);
}
