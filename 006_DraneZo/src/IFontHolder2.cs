/// <summary>
/// Exposes a qfi font, its resource entry, and a visibility flag that can be read and set.
/// </summary>
internal interface IFontHolder2
{
    qfi Font();

    SourceEntry Resources();

    bool IsVisible();

    void SetVisible(bool visible);
}
