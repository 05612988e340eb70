/// <summary>
/// Page commands: zoom in, zoom out, reset zoom, save and refresh.
/// </summary>
internal interface IPageActions
{
    void ZoomIn();
    void ZoomOut();
    void ResetZoom();
    void Save();
    void Refresh();
}
