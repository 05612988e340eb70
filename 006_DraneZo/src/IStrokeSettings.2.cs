/// <summary>
/// Stroke settings node with an integer width and an integer cap, each read and written separately.
/// </summary>
internal interface IStrokeSettings : IScopeBuilder, INode, System.IDisposable, ITokenSource
{
    int GetWidth();

    void SetWidth(int width);

    int GetCap();

    void SetCap(int cap);
}
