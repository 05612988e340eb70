/// <summary>
/// Element contract with a string-keyed object indexer and accessors for style, layout, theme,
/// parent and settings.
/// </summary>
internal interface IStyledElement
{
    object this[string name] { get; set; }

    StyleSheet2 GetStyle();
    void SetStyle(StyleSheet2 style);
    LayoutBox GetLayout();
    ThemeData GetTheme();
    ParentRef2 GetParent();
    void SetParent(ParentRef2 parent);
    SettingsBag GetSettings();
}
