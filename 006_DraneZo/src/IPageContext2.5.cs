/// <summary>
/// Page context that sets scale and viewport, supplies a canvas and resources, and can be
/// invalidated.
/// </summary>
internal interface IPageContext2
{
    void SetScale(double scale);

    void SetViewport(phd viewport);

    dyt GetCanvas();

    void Invalidate();

    wzu GetResources();
}
