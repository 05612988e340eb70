/// <summary>
/// Holds a ready style sheet that can be read and replaced.
/// </summary>
internal interface StyleSheetHost
{
    IReadyStyleSheet GetStyleSheet();

    void SetStyleSheet(IReadyStyleSheet styleSheet);
}
