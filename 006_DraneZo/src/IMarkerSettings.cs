/// <summary>
/// Marker settings with get and set pairs for five ints (width, height, depth, padding and offset)
/// and a string label. Nothing else is declared.
/// </summary>
internal interface IMarkerSettings
{
    int GetWidth();

    void SetWidth(int value);

    int GetHeight();

    void SetHeight(int value);

    int GetDepth();

    void SetDepth(int value);

    int GetPadding();

    void SetPadding(int value);

    int GetOffset();

    void SetOffset(int value);

    string GetLabel();

    void SetLabel(string value);
}
