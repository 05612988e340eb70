/// <summary>
/// Declares a getter and a setter for both a page layout and theme settings, exposed to COM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IPageTheme {
    PageLayout2 GetLayout();

    void SetLayout(PageLayout2 layout);

    ThemeSettings GetTheme();

    void SetTheme(ThemeSettings theme);
}
