/// <summary>
/// Both methods take a style, settings and a maximum width, and return a width, a height, label
/// lines and a truncated flag through out parameters; GetVertices adds a trailing bool.
/// </summary>
internal interface ITextLayoutEngine
{
    void GetStatusFunction(IUpdateRecord style, ITextSettings settings, double maxWidth, out double width, out double height, out IAbstractLabel[] lines, out bool truncated);

    void GetVertices(IUpdateRecord style, ITextSettings settings, double maxWidth, out double width, out double height, out IAbstractLabel[] lines, out bool truncated, bool max);
}
