using DraneZo;

/// <summary>
/// Content, floats and breaks are added through separate calls. Close ends the build.
/// </summary>
internal interface IBoxBuilder : IBoxBase
{
    void AddContent(dhj content);

    void AddFloat(zyj item);

    void AddBreak(xca item);

    void Close();
}
