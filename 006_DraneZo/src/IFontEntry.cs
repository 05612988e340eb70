/// <summary>
/// Extends apv with a font name that can be set, plus its codec and its encoding.
/// </summary>
internal interface IFontEntry : apv
{
    ceg GetCodec();

    gpc GetEncoding();

    string GetName();

    void SetName(string name);
}
