/// <summary>
/// Getter and setter pairs for integer width, height, depth, margin and padding, plus a string
/// title. Each setter matches the getter of the same name.
/// </summary>
internal interface IDocumentOptions
{
    int GetWidth();
    void SetWidth(int value);
    int GetHeight();
    void SetHeight(int value);
    int GetDepth();
    void SetDepth(int value);
    int GetMargin();
    void SetMargin(int value);
    int GetPadding();
    void SetPadding(int value);
    string GetTitle();
    void SetTitle(string value);
}
