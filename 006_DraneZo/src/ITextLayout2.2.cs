/// <summary>
/// Disposable text layout that reports grid size, edges, ascent, descent, wrapping, glyphs, runs
/// and segments.
/// </summary>
internal interface ITextLayout2 : IContainer, ILayer, System.IDisposable
{
    int Columns();
    int Rows();
    jvd Left();
    LayoutItem2[] Glyphs();
    float Ascent();
    bool IsWrapped();
    LayoutItem2[] Runs();
    jvd Right();
    float Descent();
    GridSizer[] Segments();
}
