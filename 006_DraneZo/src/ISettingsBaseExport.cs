/// <summary>
/// Paint state with get and set for the selection, brush, enabled flag and content node, a
/// read-only bookmark, and a Clone that returns the same interface.
/// </summary>
internal interface ISettingsBaseExport : IPaintState
{
    Selection GetSelection();

    void SetSelection(Selection p0);

    Bookmark GetBookmark();

    Brush2 GetBrush();

    void SetBrush(Brush2 p0);

    bool IsEnabled();

    void SetEnabled(bool p0);

    ContentNode GetContentNode();

    void SetContentNode(ContentNode p0);

    ISettingsBaseExport Clone();
}
