/// <summary>
/// Binds to a style sheet host and finds text layouts by zml key, optionally narrowed by a
/// character.
/// </summary>
internal interface IBinder
{
    void Bind(IStyleSheetHost host);
    ITextLayout Find(zml key);
    ITextLayout Find(zml key, char character);
}
