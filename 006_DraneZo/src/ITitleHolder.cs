/// <summary>
/// Accepts a title and a subtitle as separate strings.
/// </summary>
internal interface ITitleHolder
{
    void SetTitle(string title);
    void SetSubtitle(string subtitle);
}
