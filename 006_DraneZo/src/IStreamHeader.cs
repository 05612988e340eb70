/// <summary>
/// Header fields: a short version, length, offset, name, width, height and a label.
/// </summary>
internal interface IStreamHeader
{
    short GetVersion();
    int GetLength();
    int GetOffset();
    string GetName();
    int GetWidth();
    int GetHeight();
    IHasLabel GetLabel();
}
