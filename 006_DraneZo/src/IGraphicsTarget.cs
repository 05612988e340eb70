/// <summary>
/// Drawing target that gives a RootNode surface and tyf metrics, draws text labels at double
/// coordinates with a width and height, and takes a series style and an IMatrixSetter.
/// </summary>
internal interface IGraphicsTarget
{
    RootNode GetSurface();

    void DrawLabel(NodeMatch match, double x, double y, string text, double width, double height);

    void SetStyle(IPlotSeries series);

    void SetMatrix(IMatrixSetter matrix);

    tyf GetMetrics();
}
