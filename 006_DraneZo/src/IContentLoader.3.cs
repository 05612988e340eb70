using DraneZo.Text;

/// <summary>
/// Reports loading state and content presence through checks separate from GetContent itself.
/// </summary>
internal interface IContentLoader
{
    void Load();

    bool IsLoaded();

    bool HasContent();

    mcu GetContent();
}
